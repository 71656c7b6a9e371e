/*
 * Moves the object forever along random local paths. Play builds ten waypoints with coordinates in
 * -100..99 and a speed of 300..399, and iTween calls Play again on completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fly : MonoBehaviour {

	void Start () {
		Play();
	}

	public void Play()
	{
		List<Vector3> wayPoints = new List<Vector3>();
		for (int i = 0; i < 10; i++)
		{
			wayPoints.Add(new Vector3(Random.Range(-100,100),Random.Range(-100,100),0));
		}

		iTween.MoveTo(gameObject,iTween.Hash(
			"path",wayPoints.ToArray(),
			"speed",Random.Range(300,400),
			"easetype",iTween.EaseType.linear,
            "oncomplete", "Play", 
			"islocal",true
		));
	}
}
