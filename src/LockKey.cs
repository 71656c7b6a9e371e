/*
 * Trigger handler on the dragged key; it acts only while the lock game is not cleared. Touching
 * "Door" stops the LockObstacle two parents up, and touching "Target" clears the game. Touching an
 * "Obstacle" whose parent is still moving restarts the game through GameStart.
 */
using UnityEngine;

public class LockKey : MonoBehaviour {

	
    void OnTriggerEnter(Collider other)
    {
        if (!EscapeGameController.Instance.LockGame.IsClear)
        {
            if (other.gameObject.name == "Door")
            {
                var stop = other.gameObject.transform.parent.parent.GetComponent<LockObstacle>();
                stop.Stop();
            }
            else if (other.gameObject.name == "Target")
            {
                EscapeGameController.Instance.LockGame.Clear();
            }
            else if (other.gameObject.name == "Obstacle")
            {
                var t = other.gameObject.transform.parent.GetComponent<LockObstacle>();
                if (t != null && !t.IsStop)
                {
                    EscapeGameController.Instance.LockGame.GameStart();
                }
            }
        }
    }

    
}
