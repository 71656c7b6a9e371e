/*
 * Chapter controller that can recolor the title and date text and set a light's intensity, and
 * plays a voice effect every 60 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chapter2Controller : ChapterController {
	public Light light;

	void OnUpdateTextColor(Color c)
	{
		Title.color = c;
		Date.color = c;
	}

	void OnUpdateLight(float intensity)
	{
		light.intensity = intensity;
	}


	void Start()
	{
		StartCoroutine(StartSoundCoroutine());
	}

	IEnumerator StartSoundCoroutine()
	{
		while (true) {
			yield return new WaitForSeconds(60.0f);
			GameManager.Sound.PlaySE(Sounds.se_voice_umeki2);
		}
	}
}
