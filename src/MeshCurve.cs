using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path of points joined by cubic Bézier sections.
/// </summary>
public class MeshCurve
{
    public struct s_points
    {
        public Vector2 pos;
        public Vector2 inHandle;
        public Vector2 outHandle;
        public int segments;
    }

    private List<s_points> points = new List<s_points>();

    public s_points first
    {
        get { return points[0]; }
        set { points[0] = value; }
    }

    public s_points last
    {
        get { return points[points.Count - 1]; }
        set { points[points.Count - 1] = value; }
    }

    /// <summary>
    /// The section that ends at the new point runs from the previous position, through previous
    /// position + its out handle and pos + inHandle, to pos.
    /// </summary>
    public void AddPoint(Vector2 pos, Vector2 inHandle, Vector2 outHandle, int segments)
    {
        points.Add(new s_points { pos = pos, inHandle = inHandle, outHandle = outHandle, segments = segments });
    }

    /// <summary>
    /// The position at t (0 to 1); the sections share t in proportion to their segment counts.
    /// </summary>
    public Vector2 Get(float t)
    {
        int total = 0;
        for (int i = 1; i < points.Count; i++)
        {
            total += points[i].segments;
        }
        if (points.Count == 1 || total == 0)
        {
            return points[points.Count - 1].pos;
        }
        float at = Mathf.Clamp01(t) * total;
        for (int i = 1; i < points.Count; i++)
        {
            int segments = points[i].segments;
            if (at <= segments || i == points.Count - 1)
            {
                return Bezier(points[i - 1], points[i], segments == 0 ? 1 : Mathf.Clamp01(at / segments));
            }
            at -= segments;
        }
        return points[points.Count - 1].pos;
    }

    private static Vector2 Bezier(s_points from, s_points to, float t)
    {
        Vector2 p1 = from.pos + from.outHandle;
        Vector2 p2 = to.pos + to.inHandle;
        float u = 1 - t;
        return u * u * u * from.pos + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * to.pos;
    }
}
