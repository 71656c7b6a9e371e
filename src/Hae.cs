/*
 * Holds arrays of objects and iTween paths set in the inspector and has no behaviour.
 */
using UnityEngine;

public class Hae : MonoBehaviour {
    public GameObject[] Haes;
    public iTweenPath[] Paths;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
