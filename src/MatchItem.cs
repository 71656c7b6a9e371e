/*
 * Lists the scene objects that MatchController counts as correct taps for one layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchItem : MonoBehaviour {

    public List<GameObject> Answers;

}
