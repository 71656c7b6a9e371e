// Stand-in for UILabel (NGUI plug-in): holds a label's text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}
