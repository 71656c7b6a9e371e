/*
 * Grows a LineRenderer by one vertex per new point, with each point flattened to this object's z.
 */
using System.Collections.Generic;
using UnityEngine;

// One pen stroke on the memo paper.
public class LineRendererTest : MonoBehaviour
{
    public MemoPaper Paper;

    public LineRenderer Line;

    private List<Vector3> points = new List<Vector3>();

    public void LineUpdate(Vector3 point)
    {
        point.z = transform.position.z;
        // Skips a point equal to the last one, so holding the pen still adds no vertices.
        if (points.Count > 0 && points[points.Count - 1] == point)
        {
            return;
        }
        points.Add(point);
        if (Line == null)
        {
            // Found lazily on first use when it was not set in the inspector.
            Line = GetComponent<LineRenderer>();
        }
        Line.SetVertexCount(points.Count);
        Line.SetPosition(points.Count - 1, point);
    }
}
