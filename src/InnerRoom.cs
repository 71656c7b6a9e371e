/*
 * Lets the user drag this object with the mouse and keeps its position inside a range.
 */
using System;
using UnityEngine;

public class InnerRoom : MonoBehaviour
{
    public Vector3 touchPosition;

    public Rect Range;

    private Vector3 mousePosion;

    public Vector3 OringinPosition;

    public Vector3 OringinOffset;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The object position and the pointer's world point are stored at press time, so each
            // later frame moves the object by the pointer's total offset since the press.
            OringinPosition = this.transform.position;

            OringinOffset = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 result = OringinPosition + (GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition) - OringinOffset);

            result.z = this.transform.parent.position.z;

            // Range.x and Range.y are lower limits, while Range.width and Range.height are used as
            // upper coordinates, not sizes. For example, Rect(-2, -1, 2, 1) keeps x within -2..2
            // and y within -1..1.
            if (result.x < Range.x)
            {
                result.x = Range.x;
            }

            if (result.x > Range.width)
            {
                result.x = Range.width;
            }

            if (result.y < Range.y)
            {
                result.y = Range.y;
            }

            if (result.y > Range.height)
            {
                result.y = Range.height;
            }

            this.transform.position = result;
        }
    }
}
