/*
 * Corner marker for Interpolation2D that exposes its world x and y, holds per-index values and
 * draws an editor gizmo icon at its position.
 */
using UnityEngine;

public class Interpolation2DPosition : MonoBehaviour
{
    public float[] values;

    public float x
    {
        get
        {
            return transform.position.x;
        }
    }

    public float y
    {
        get
        {
            return transform.position.y;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "InterpolationLocationIcon.png", true);
    }
}
