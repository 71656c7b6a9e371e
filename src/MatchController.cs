/*
 * Runs the tap-to-find game. GameStart spawns a MatchItem and zeroes AnswerCount. Each press that
 * raycasts onto one of its Answers objects not found before adds one, and a message is logged once
 * the count reaches the number of answers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchController : MonoBehaviour {
	
	public Camera GameCamera;

    public MatchItem MatchItemPrefab;
    public MatchItem MatchItem;

    public int AnswerCount;

    List<GameObject> found = new List<GameObject>();

    public void GameStart()
    {
        transform.Clear();
        AnswerCount = 0;
        found.Clear();
        MatchItem = GameManager.Instantiate(MatchItemPrefab);
        MatchItem.transform.parent = transform;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = GameCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                // An answer counts once, however often it is tapped.
                if (MatchItem.Answers.Contains(hitInfo.collider.gameObject) && !found.Contains(hitInfo.collider.gameObject))
                {
                    found.Add(hitInfo.collider.gameObject);
                    AnswerCount++;
                    if (AnswerCount >= MatchItem.Answers.Count)
                    {
                        Debug.Log("Clear");
                    }
                }
            }
        }
    }

}
