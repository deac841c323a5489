/*
 * Does bilinear interpolation over four corner markers, each carrying an array of values. GetValue
 * blends the top pair and the bottom pair along x, then blends those two results along y, using
 * the markers' world positions. SetFromCollider2D places the markers at the corners of the
 * attached BoxCollider2D.
 */
using UnityEngine;

public class Interpolation2D : MonoBehaviour
{
    public Interpolation2DPosition upRight;
    public Interpolation2DPosition upLeft;
    public Interpolation2DPosition downRight;
    public Interpolation2DPosition downLeft;

    public float GetValue(float x, float y, int index)
    {
        // Treats the corners as an axis-aligned rectangle, since the y blend below uses only
        // downLeft.y and upLeft.y. index must be valid in all four values arrays.
        var upX = GetInterpolation(upLeft.x, upRight.x, upLeft.values[index], upRight.values[index], x);
        var downX = GetInterpolation(downLeft.x, downRight.x, downLeft.values[index], downRight.values[index], x);

        return GetInterpolation(downLeft.y, upLeft.y, downX, upX, y);
    }

    private float GetInterpolation(float x1, float x2, float y1, float y2, float x)
    {
        // Linear map. For example, x1=0, x2=10, y1=2, y2=6 and x=5 give 0.5*4+2=4. Points outside
        // the range extrapolate, and equal x1 and x2 divide by zero.
        return (x - x1) / (x2 - x1) * (y2 - y1) + y1;
    }

    public void SetFromCollider2D()
    {
        var collider = GetComponent<BoxCollider2D>();

        if (collider != null)
        {
            var left = collider.offset.x - collider.size.x / 2;
            var right = collider.offset.x + collider.size.x / 2;
            var down = collider.offset.y - collider.size.y / 2;
            var up = collider.offset.y + collider.size.y / 2;

            // These set local positions relative to each marker's parent, while GetValue reads
            // world positions.
            downLeft.transform.localPosition = new Vector3(left, down);
            upLeft.transform.localPosition = new Vector3(left, up);
            downRight.transform.localPosition = new Vector3(right, down);
            upRight.transform.localPosition = new Vector3(right, up);
        }
    }
}
