// Stand-in for tk2dSpriteAnimator (2D Toolkit plug-in): the per-frame update hook its UI subclass overrides; no clips run.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public virtual void LateUpdate()
    {
    }

    public void UpdateAnimation(float deltaTime)
    {
    }
}
