/*
 * Fades the coin label in while raising it 100 units, fades it out after two seconds, then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class CoinCountEffect : MonoBehaviour {
	public tk2dTextMesh Count;

	// Use this for initialization
	void Start () {
		StartCoroutine(Show());
	}
	
	IEnumerator Show() {
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", new Color(1, 1, 1, 0),
			"to", Color.white, 
			"onupdate", "OnColorUpdate",
			"time", 0.5));
		
		iTween.MoveAdd(gameObject, iTween.Hash(
			"y", 100,
			"easetype", iTween.EaseType.easeInOutQuad,
			"time", 1));
		
		yield return new WaitForSeconds(2);
		
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", Color.white,
			"to", new Color(1, 1, 1, 0), 
			"onupdate", "OnColorUpdate",
			"time", 0.5));
		
		// Waits longer than the 0.5-second fade so the object is destroyed only after the label is
		// fully transparent.
		yield return new WaitForSeconds(1);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// iTween calls this by name with each interpolated colour.
	/// </summary>
	void OnColorUpdate(Color color) {
        Count.color = color;
	}
}
