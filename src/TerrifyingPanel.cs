/*
 * Plays a ghost scare once shown: the ghost sound plays, Shadow sweeps across the screen, and the
 * panel hides itself when the move completes. Empty overrides replace the base show, hide and
 * escape handling, so the back key cannot dismiss it.
 */
using UnityEngine;

public class TerrifyingPanel : Panel {
	public float MoveSpeed;
    public GameObject Shadow;

	protected override void OnPanelShowing() {
	
	}
	
	protected override void OnPanelHided() {

	}
	
	protected override void OnEscape() {
		
	}

	protected override void OnPanelShowed() {
		base.OnPanelShowed();
		GameManager.Sound.PlaySE(Sounds.se_ghost);
		// Range(0, 2) yields 0 or 1: with 0 the sprite faces one way and moves from x 700 to -700;
		// with 1 it is mirrored by a negative x scale and moves from -700 to 700, both in
		// MoveSpeed seconds.
		if(UnityEngine.Random.Range(0, 2) == 0) {
			Shadow.transform.localScale = new Vector3(Mathf.Abs(Shadow.transform.localScale.x), Shadow.transform.localScale.y, 1f);
			Shadow.transform.localPosition = new Vector3(700f, 0f, 0f);
			iTween.MoveTo(Shadow.gameObject, iTween.Hash("x", -700, 
			                                             "time", MoveSpeed, 
			                                             "easetype", iTween.EaseType.linear, 
			                                             "oncomplete", "Hide", 
			                                             "oncompletetarget", base.gameObject));
		}
		else {
			Shadow.transform.localScale = new Vector3(Mathf.Abs(Shadow.transform.localScale.x) * -1, Shadow.transform.localScale.y, 1f);
			Shadow.transform.localPosition = new Vector3(-700f, 0f, 0f);
			iTween.MoveTo(Shadow.gameObject, iTween.Hash("x", 700, 
			                                           "time", MoveSpeed, 
			                                           "easetype", iTween.EaseType.linear, 
			                                           "oncomplete", "Hide", 
			                                           "oncompletetarget", base.gameObject));
		}
	}
}
