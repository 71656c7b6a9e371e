/*
 * Moves a lock-game obstacle through looping sequences of iTween steps on the Sprite object. The
 * move sequence and the rotation sequence run side by side. Each completion callback advances its
 * own index and starts the next step. Stop sets IsStop, so no further step is started, and halts
 * the sprite's tweens. LockKey reads IsStop to decide whether touching the obstacle restarts the
 * game.
 */
using UnityEngine;

[System.Serializable]
public class MoveMotion
{
    public Vector3 Force;
    public float Time;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
}

[System.Serializable]
public class RotationMotion
{
    public Vector3 Angle;
    public float Time;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
}

[System.Serializable]
public class ColorMotion
{
    public Vector3 Force;
    public Vector3 Angle;
    public float Time;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
}


public class LockObstacle : MonoBehaviour
{

    public MoveMotion[] MoveMotions;
    public RotationMotion[] RotationMotions;

    public int CurrentMoveMotion;
    public int CurrentRotationMotion;

    public tk2dBaseSprite Sprite;

    public bool IsTarget;

    public bool IsStop;

    void Start()
    {
        StartMoveMotions();
        StartRotationMotions();
        IsStop = false;
    }

    public void StartMoveMotions()
    {
        if (!IsStop)
        {
            if (MoveMotions.Length > 0)
            {
                // Wraps the index, so three motions run 0, 1, 2, 0 and so on. Because the check
                // happens here, an out-of-range inspector value also starts at 0.
                if (MoveMotions.Length <= CurrentMoveMotion)
                {
                    CurrentMoveMotion = 0;
                }
                var motion = MoveMotions[CurrentMoveMotion];
                iTween.MoveAdd(Sprite.gameObject,
                    iTween.Hash("amount", motion.Force,
                    "time", motion.Time,
                    "easetype", motion.EaseType,
				    "oncomplete", "OnMoveAddCompleted",
				    "oncompletetarget", gameObject
                    ));
            }
        }
    }

    public void StartRotationMotions()
    {
        if (!IsStop)
        {
            if (RotationMotions.Length > 0)
            {
                if (RotationMotions.Length <= CurrentRotationMotion)
                {
                    CurrentRotationMotion = 0;
                }
                var motion = RotationMotions[CurrentRotationMotion];
                iTween.RotateAdd(Sprite.gameObject,
                    iTween.Hash("amount", motion.Angle,
                    "time", motion.Time,
                    "easetype", motion.EaseType,
                    "oncomplete", "OnRotateAddCompleted",
                    "oncompletetarget", gameObject
                    ));
            }
        }
	}

    public void OnMoveAddCompleted()
    {
        CurrentMoveMotion++;
        StartMoveMotions();
    }

    public void OnRotateAddCompleted()
    {
        CurrentRotationMotion++;
        StartRotationMotions();
    }

	public void Stop()
	{
		IsStop = true;
		iTween.Stop(Sprite.gameObject);
	}

}
