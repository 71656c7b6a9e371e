/*
 * Repeats a lightning storm forever. Every 10 to 19 seconds it flashes the Thunder object on and
 * off 3 or 4 times in short random bursts, then waits one second and plays one of the two thunder
 * sounds with equal odds.
 */
using UnityEngine;
using System.Collections;

public class ThunderEffect : MonoBehaviour {

	public GameObject Thunder;

	// Use this for initialization
	void Start () {
		StartCoroutine(RunCoroutine());
	}

	IEnumerator RunCoroutine() {
		while(true) {
			// Integer Range excludes its maximum, so this waits a whole number of seconds from 10
			// to 19, and the count below is 3 or 4.
			yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));
			var count = UnityEngine.Random.Range(3, 5);
			for(var i = 0 ; i < count ; i++) {
				Thunder.SetActive(true);
				yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.5f));
				Thunder.SetActive(false);
				yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.05f));
			}
			Thunder.SetActive(false);
			yield return new WaitForSeconds(1f);
			if(UnityEngine.Random.Range(0,2) == 0) {
				GameManager.Sound.PlaySE(Sounds.se_thunder);
			} else {
				GameManager.Sound.PlaySE(Sounds.se_thunder2);
			}
		}
	}
}
