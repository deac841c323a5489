// Plain engine stand-in (not Unity's code): a 2D collider along a line of points; a line holds no point, so the physics queries never find it.
namespace UnityEngine
{
    public sealed class EdgeCollider2D : Collider2D
    {
        /// <summary>
        /// In local space; a new collider runs from (-0.5, 0) to (0.5, 0), as in Unity.
        /// </summary>
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
    }
}
