// Stand-in for tk2dSpriteAnimator (2D Toolkit plug-in): advances its clip time each frame (its UI subclass on UI time).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    float clipTime;

    public virtual void LateUpdate()
    {
        this.UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
        this.clipTime += deltaTime;
    }
}
