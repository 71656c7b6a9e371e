/*
 * Shows the tutorial's step objects one at a time. Initialize loads the tutorial under the GUI
 * group, locks the current chapter, hides every step and shows the first one after two seconds.
 * Each Next shows the following step; after the last one it stores the Tutorial pref as 1 and
 * destroys the tutorial.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : Singleton<Tutorial> {

	public GameObject[] Steps;
	public int CurrentStepIndex;

	public static void Initialize() {

		var tutorial = GameManager.Load<Tutorial>("Tutorial");
		tutorial.transform.parent = Singleton<GUIGroup>.Instance.transform;
		tutorial.transform.localPosition = Vector3.zero;

		EscapeGameController.Instance.CurrentChapter.Lock();

		foreach(var step in tutorial.Steps) {
			step.SetActive(false);
		}

		// Starting at -1 makes the first Next advance to step 0.
		tutorial.CurrentStepIndex = -1;


		tutorial.StartCoroutine(tutorial.StartTutorial(2f));
	}
		

	IEnumerator StartTutorial(float t) {
		yield return new WaitForSeconds(t);

		Next();

	}

	void Next(float t)
	{
		StartCoroutine(StartTutorial(t));
	}

	/// <summary>
	/// Hides every step before showing the new one, so only one step is visible at a time. With 3
	/// steps, the fourth call reaches index 3 and ends the tutorial.
	/// </summary>
	public void Next() {

		CurrentStepIndex++;
		foreach(var step in Steps) {
			step.SetActive(false);
		}
		if(CurrentStepIndex >= Steps.Length) {
			PlayerPrefs.SetInt("Tutorial", 1);
			Destroy(this.gameObject);
			return;
		}
		Steps[CurrentStepIndex].SetActive(true);
	}

}
