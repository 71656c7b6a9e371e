// Stand-in for tk2dCameraAnchor (2D Toolkit plug-in): holds the screen point its children anchor to.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public tk2dBaseSprite.Anchor AnchorPoint;
}
