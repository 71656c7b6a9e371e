/*
 * Toggles the assigned FocusIcon object's active state to show page focus.
 */
using UnityEngine;

public class PageButton : MonoBehaviour {

	public GameObject FocusIcon;

	public void SetFocus(bool b){
		FocusIcon.SetActive(b);
	}


}
