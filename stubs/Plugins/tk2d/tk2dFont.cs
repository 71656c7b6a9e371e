// Stand-in for tk2dFont (2D Toolkit plug-in): a bitmap font asset, only referenced.
using UnityEngine;

public class tk2dFont : MonoBehaviour
{
}
