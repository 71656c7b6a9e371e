/*
 * Starts with the face hidden, then shows it for 0.3 seconds every ten seconds at a random local
 * position (x from -170 to 169, y from -300 to 299), forever.
 */
using UnityEngine;
using System.Collections;

public class TitleFaceController : MonoBehaviour {
	
	public MeshFilter Face;

	// Use this for initialization
	void Start () {
		Face.gameObject.SetActive(false);
		StartCoroutine( EffectCoroutine() );
	}

	IEnumerator EffectCoroutine()
	{
		while(true)
		{
			Face.transform.localPosition = new Vector3( UnityEngine.Random.Range(-170, 170), UnityEngine.Random.Range(-300, 300), 0f );
			Face.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			Face.gameObject.SetActive(false);
			yield return new WaitForSeconds(10f);
		}	
	}
}
