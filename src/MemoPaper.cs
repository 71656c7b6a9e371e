/*
 * Lets the player draw freehand inside a rectangle marked by LeftTop and RightBottom. A press
 * inside it starts a new line from LinePrefab, or in eraser mode removes the newest line. Holding
 * the button feeds clamped world points to that line each frame. Lines works as a stack that the
 * eraser pops, and Clear empties both the children and the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoPaper : MonoBehaviour {


    public Camera MemoCamera;
    public LineRendererTest LinePrefab;
    public LineRendererTest CurrentLine;
    public List<LineRendererTest> Lines;
    public bool IsEraserMode;

    public Transform LeftTop;
    public Transform RightBottom;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Reset on every press, so a press outside the area or in eraser mode leaves no line
            // to extend while the button is held.
            CurrentLine = null;

            var worldPosition = MemoCamera.ScreenToWorldPoint(Input.mousePosition);
            // A new line starts only inside the rectangle, with y growing upward. A press left of
            // or above LeftTop, or right of or below RightBottom, returns early.
            if (worldPosition.x < LeftTop.transform.position.x)
            {
                return;
            }

            if (worldPosition.y > LeftTop.transform.position.y)
            {
                return;
            }

            if (worldPosition.x > RightBottom.transform.position.x)
            {
                return;
            }

            if (worldPosition.y < RightBottom.transform.position.y)
            {
                return;
            }

            if (IsEraserMode)
            {
                if (Lines.Count > 0)
                {
                    Destroy(Lines[Lines.Count - 1].gameObject);
                    Lines.RemoveAt(Lines.Count - 1);
                }
                return;
            }

            CurrentLine = GameManager.Instantiate(LinePrefab);
            CurrentLine.Paper = this;
            Lines.Add(CurrentLine);
            CurrentLine.transform.parent = transform;
            CurrentLine.transform.localPosition = Vector3.back;


        }
        if (IsEraserMode) return;


        if (CurrentLine != null && Input.GetMouseButton(0))
        {
            var worldPosition = MemoCamera.ScreenToWorldPoint(Input.mousePosition);
            // While dragging, outside points are clamped rather than dropped. For example, an x
            // beyond RightBottom.x becomes RightBottom.x, so the stroke runs along the border.
            if (worldPosition.x < LeftTop.transform.position.x)
            {
                worldPosition.x = LeftTop.transform.position.x;
            }

            if (worldPosition.y > LeftTop.transform.position.y)
            {
                worldPosition.y = LeftTop.transform.position.y;
            }

            if (worldPosition.x > RightBottom.transform.position.x)
            {
                worldPosition.x = RightBottom.transform.position.x;
            }

            if (worldPosition.y < RightBottom.transform.position.y)
            {
                worldPosition.y = RightBottom.transform.position.y;
            }

            CurrentLine.LineUpdate(worldPosition);
        }

    }

    public void Clear()
    {
        transform.Clear();
        Lines.Clear();
    }

}
