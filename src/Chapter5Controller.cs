/*
 * Shows one of two layouts and uses one of two event item sets, chosen by a saved flag, and plays
 * water drip and voice effects on timers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chapter5Controller : ChapterController {
	public GameObject Step1;
	public GameObject Step2;
	public EventItem[] Items1;
	public EventItem[] Items2;

	public override void StartChapter ()
	{
		base.StartChapter ();
		// Flag value 0, or no saved value, shows Step1; any other value shows Step2.
		if (PlayerPrefs.GetInt("Chapter5Controller", 0) == 0) {
			Step1.SetActive(true);
			Step2.SetActive(false);
		}
		else
		{
			Step1.SetActive(false);
			Step2.SetActive(true);
		}
		StartCoroutine(PlayerSound());
	}

	IEnumerator PlayerSound()
	{
		while (true) {
			// The integer overload excludes the upper bound, so waits are 2 to 7 whole seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(2,8));
			// Yields 0 or 1, giving each drip sound an even chance.
			if (UnityEngine.Random.Range(0,2) == 0) {
				GameManager.Sound.PlaySE(Sounds.se_waterdrop1);	
			}
			else
			{
				GameManager.Sound.PlaySE(Sounds.se_waterdrop2);
			}
		}
	}

	protected override void Awake ()
	{
		// Map, IsLock and Items are set here instead of in the base Awake, so the saved flag picks
		// the item set.
		Map = GetComponent<MapController> ();

		IsLock = false;

		if (PlayerPrefs.GetInt("Chapter5Controller", 0) == 1)
			Items = Items2;
		else
			Items = Items1;

		foreach (var item in Items) {
			item.Chapter = this;
			item.Initialize ();
		}

		// With BGM turned off, looping child audio sources are stopped.
		if (!GameManager.Sound.IsBGMEnabled) {

			var audioSources = GetComponentsInChildren<AudioSource>();
			
			foreach (var source in audioSources) {
				if (source.loop) {
					source.Stop();
				}
			}
		}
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
