// Stand-in for UIPanel (NGUI plug-in): a panel marker component.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
