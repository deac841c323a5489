/*
 * Measures how much world space one horizontal screen pixel covers by projecting screen points 0
 * and 1 into the world.
 */
using UnityEngine;

public static class CameraUtils
{
    public static float UnitsPerPixel(this Camera cam)
    {
        Vector3 a = cam.ScreenToWorldPoint(Vector3.zero);
        Vector3 b = cam.ScreenToWorldPoint(Vector3.right);

        return Vector3.Distance(a, b);
    }

    public static float PixelsPerUnit(this Camera cam)
    {
        // Reciprocal: if one pixel spans 0.01 units, this returns 100.
        return 1 / UnitsPerPixel(cam);
    }
}
