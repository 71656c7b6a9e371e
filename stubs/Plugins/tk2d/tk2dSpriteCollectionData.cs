// Stand-in for tk2dSpriteCollectionData (2D Toolkit plug-in): a sprite collection, only referenced.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
