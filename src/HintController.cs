/*
 * A component with empty Start and Update methods that does nothing.
 */
using UnityEngine;

public class HintController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
