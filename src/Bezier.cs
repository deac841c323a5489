/*
 * Evaluates points and first derivatives of quadratic and cubic Bézier curves in Bernstein form
 * from explicit control points.
 */
using UnityEngine;

public static class Bezier
{
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;

        // At t = 0.5 the weights are 0.25, 0.5 and 0.25, so the point is pulled halfway toward p1.
        return oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
    }

    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
    }

    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        
        // The weights (1-t)^3, 3(1-t)^2 t, 3(1-t)t^2 and t^3 sum to 1; at t = 0.5 they are 0.125,
        // 0.375, 0.375 and 0.125.
        return oneMinusT * oneMinusT * oneMinusT * p0 +
               3f * (oneMinusT * oneMinusT) * t * p1 +
               3f * oneMinusT * (t * t) * p2 +
               t * t * t * p3;
    }

    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        // At t = 0 this is 3(p1 - p0), so the curve leaves p0 heading toward p1.
        return
            3f * (oneMinusT * oneMinusT) * (p1 - p0) +
            6f * oneMinusT * t * (p2 - p1) +
            3f * (t * t) * (p3 - p2);
    }
}
