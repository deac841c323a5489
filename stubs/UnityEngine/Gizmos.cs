// Plain engine stand-in (not Unity's code): scene-view drawing, which only the editor does; here it does nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true)
        {
        }
    }
}
