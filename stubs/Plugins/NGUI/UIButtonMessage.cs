// Stand-in for UIButtonMessage (NGUI plug-in): on an NGUI click sends the named method to the target, with this object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        this.target.SendMessage(this.functionName, this.gameObject);
    }
}
