// Stand-in for tk2dSpriteAnimator (2D Toolkit plug-in): advances its clip time each frame.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public float ClipTimeSeconds;

    public virtual void LateUpdate()
    {
        this.UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
        this.ClipTimeSeconds += deltaTime;
    }
}
