// Stand-in for UIGrid (NGUI plug-in): Reposition stacks the children downward, cellHeight apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 50f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in this.transform)
        {
            child.localPosition = new Vector3(0f, -this.cellHeight * i++, 0f);
        }
    }
}
