// Plain engine stand-in (not Unity's code): a 3D box collider of a given size.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        /// <summary>
        /// In local space; a 1 x 1 x 1 box around the object's origin for a new collider.
        /// </summary>
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 localCenter => center;

        internal override Vector3 localSize => size;
    }
}
