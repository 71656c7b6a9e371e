/*
 * Each Excute call gives Sprite a scale bounce; stopping the running tween and resetting the scale
 * first keeps quick repeated taps from stacking up.
 */
using UnityEngine;

public class TouchPunchScaleEffect : MonoBehaviour {

	public GameObject Sprite;
	public float amount = 0.3f;
	public float time = 0.3f;
	
	public void Excute() {

		iTween.Stop(Sprite.gameObject);

		Sprite.transform.localScale = Vector3.one;

		iTween.PunchScale(Sprite, iTween.Hash("amount", amount * Vector3.one, "time", time));		
	}

}
