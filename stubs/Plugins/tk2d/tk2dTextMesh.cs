// Stand-in for tk2dTextMesh (2D Toolkit plug-in): holds a text and its two gradient colours.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Color color2 = Color.white;
}
