// Stand-in for UICamera (NGUI plug-in): the NGUI event camera, switched on and off by `enabled`; a tap pressed and released on one collider its camera sees sends OnClick to that object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    GameObject pressed;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.pressed = this.Hit();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            GameObject hit = this.Hit();
            if (hit != null && hit == this.pressed)
            {
                hit.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            this.pressed = null;
        }
    }

    GameObject Hit()
    {
        Camera camera = this.GetComponent<Camera>();
        RaycastHit hit;
        return Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, camera.cullingMask) ? hit.collider.gameObject : null;
    }
}
