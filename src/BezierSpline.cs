/*
 * A chain of cubic Bézier curves that share their end points: points 0-3 are the first curve,
 * points 3-6 the second, and so on, in local space. Points and control points come back in world
 * space through the object's transform, as BezierCurve's do.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour
{
    public Vector3[] points;

    public int controlPointCount
    {
        get { return points.Length; }
    }

    private int curveCount
    {
        get { return (points.Length - 1) / 3; }
    }

    public Vector3 GetControlPoint(int index)
    {
        return transform.TransformPoint(points[index]);
    }

    /// <summary>
    /// t runs from 0 at the first point to 1 at the last, each curve taking an equal share.
    /// </summary>
    public Vector3 GetPoint(float t)
    {
        int i;
        if (t >= 1f)
        {
            t = 1f;
            i = points.Length - 4;
        }
        else
        {
            t = Mathf.Clamp01(t) * curveCount;
            i = (int)t;
            t -= i;
            i *= 3;
        }
        return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
    }
}
