/*
 * Reads mouse input in Update to set flags and the pan anchor, and acts on those flags in
 * FixedUpdate: left drag moves the target, middle drag shifts the camera, and the wheel scales
 * orthographicSize directly.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Set on press and cleared on release, so FixedUpdate keeps acting on every step in between.
    /// </summary>
    bool isMouseLeft;
    bool isMouseMiddle;
    public Transform target;

    Vector3 lastMousePosition;
    void Update()
    {
       
        if (Input.GetMouseButtonDown(0))
        { isMouseLeft = true; }
        if (Input.GetMouseButtonUp(0))
        { isMouseLeft = false; }

        // Each frame with wheel input scales the size by a fixed factor, e.g. 5 becomes 4.5
        // zooming in or 5.5 zooming out.
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            GetComponent<Camera>().orthographicSize *= 0.9f;
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            GetComponent<Camera>().orthographicSize *= 1.1f;
        if (Input.GetMouseButtonDown(2))
        {
            isMouseMiddle = true;
            var mousePosition = Input.mousePosition;
            lastMousePosition = this.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);
        }
        if (Input.GetMouseButtonUp(2))
        {
            isMouseMiddle = false;
        }
    }

    private void FixedUpdate()
    {
        if (isMouseLeft)
        {
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = 9.695f;
            target.position = this.GetComponent<Camera>().ScreenToWorldPoint(mousePos);
        }
        if (isMouseMiddle)
        {
            var mousePosition = Input.mousePosition;
            // Adding the anchor minus the pointer's current world point keeps the grabbed spot
            // under the cursor; the anchor is then re-read after the move.
            this.transform.position += (lastMousePosition - this.GetComponent<Camera>().ScreenToWorldPoint(mousePosition));
            lastMousePosition = this.GetComponent<Camera>().ScreenToWorldPoint(mousePosition);
        }
    }
}
