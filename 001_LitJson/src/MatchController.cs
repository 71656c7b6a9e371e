/*
 * Runs the tap-to-find game. GameStart spawns a MatchItem and zeroes AnswerCount. Each press that
 * raycasts onto one of its Answers objects adds one, and a message is logged once the count
 * reaches the number of answers.
 */
using UnityEngine;

public class MatchController : MonoBehaviour {
	
	public Camera GameCamera;

    public MatchItem MatchItemPrefab;
    public MatchItem MatchItem;

    public int AnswerCount;

    public void GameStart()
    {
        transform.Clear();
        AnswerCount = 0;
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
                // Nothing records which answers were found, so tapping the same answer twice
                // counts twice.
                if (MatchItem.Answers.Contains(hitInfo.collider.gameObject))
                {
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
