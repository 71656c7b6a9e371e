/*
 * Component whose Start and Update have empty bodies; it holds no state.
 */
using UnityEngine;

public class PasswordItem : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
