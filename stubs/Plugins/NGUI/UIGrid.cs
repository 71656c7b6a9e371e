// Stand-in for UIGrid (NGUI plug-in): Reposition stacks the children downward, 50 units apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in this.transform)
        {
            child.localPosition = new Vector3(0f, -50f * i++, 0f);
        }
    }
}
