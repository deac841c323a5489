/*
 * Computes a factor for scaling a camera size relative to a 16:9 reference aspect ratio.
 */
using UnityEngine;

public class AspectRatioWidthScaler : MonoBehaviour
{
    public const float DEFAULT_ASPECT_RATIO = 16f / 9f;

    public float cameraSizeScaleFactor = 1f;

    public void UpdateCameraSizeScaleFactor() {
        float widthOverHeight = (float)Screen.width / Screen.height;
        
        Debug.LogFormat("[ScaleToWidth::UpdateCameraSizeScaleFactor] Aspect Ratio: {0} / {1} = {2:##.##} (default={3:##.##})", Screen.width, Screen.height, widthOverHeight, DEFAULT_ASPECT_RATIO);
        // Example: a 4:3 screen gives 1.778 / 1.333 ≈ 1.33, and screens wider than 16:9 give a
        // factor below 1.
        cameraSizeScaleFactor = DEFAULT_ASPECT_RATIO / widthOverHeight;
    }
}
