/*
 * Reads and writes the text of the tk2dTextMesh on this same object.
 */
using UnityEngine;

public class Label : MonoBehaviour
{
    public string Text
    {
        get { return this.GetComponent<tk2dTextMesh>().text; }
        set { this.GetComponent<tk2dTextMesh>().text = value; }
    }
}
