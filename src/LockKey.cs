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
                var obstacle = other.gameObject.transform.parent.parent.GetComponent<LockObstacle>();
                obstacle.Stop();
            }
            else if (other.gameObject.name == "Target")
            {
                EscapeGameController.Instance.LockGame.Clear();
            }
            else if (other.gameObject.name == "Obstacle")
            {
                var obstacle = other.gameObject.transform.parent.GetComponent<LockObstacle>();
                if (obstacle != null && !obstacle.IsStop)
                {
                    EscapeGameController.Instance.LockGame.GameStart();
                }
            }
        }
    }

    
}
