// Plain engine stand-in (not Unity's code): a 2D box collider of a given size.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// Width and height in local space; 1 x 1 for a new collider.
        /// </summary>
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 localSize => size;
    }
}
