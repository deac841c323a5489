// Plain engine stand-in (not Unity's code): a 2D capsule collider; the physics queries see the box around it.
namespace UnityEngine
{
    public sealed class CapsuleCollider2D : Collider2D
    {
        /// <summary>
        /// Width and height in local space; 0.5 x 1 for a new collider, as in Unity.
        /// </summary>
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);

        internal override Vector2 localSize => size;
    }
}
