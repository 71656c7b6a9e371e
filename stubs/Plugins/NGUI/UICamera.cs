// Stand-in for UICamera (NGUI plug-in): the NGUI event camera, switched on and off by `enabled`.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
