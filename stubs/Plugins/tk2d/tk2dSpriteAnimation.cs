// Stand-in for tk2dSpriteAnimation and tk2dSpriteAnimationClip (2D Toolkit plug-in): only referenced.
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
}
