// Stand-in for UIButtonMessage (NGUI plug-in): holds the object and method a button click names.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
}
