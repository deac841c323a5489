// Plain engine stand-in (not Unity's code): a 2D collider keeps its shape; there is no simulation.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The physics callbacks (OnTriggerEnter2D, ...) are the host's to call on the scripts.
    /// </summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The shape's center in the object's local space.
        /// </summary>
        public Vector2 offset { get; set; }

        /// <summary>
        /// The world-space box around the shape: its local corners through the transform
        /// (position, rotation and scale of the object and its parents).
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var half = localSize * 0.5f;
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                for (int corner = 0; corner < 4; corner++)
                {
                    var local = new Vector3(offset.x + (corner % 2 == 0 ? -half.x : half.x), offset.y + (corner < 2 ? -half.y : half.y));
                    var world = transform.TransformPoint(local);
                    minX = Math.Min(minX, world.x);
                    minY = Math.Min(minY, world.y);
                    maxX = Math.Max(maxX, world.x);
                    maxY = Math.Max(maxY, world.y);
                }
                var center = new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, transform.position.z);
                return new Bounds(center, new Vector3(maxX - minX, maxY - minY, 0f));
            }
        }

        /// <summary>
        /// The shape's width and height in local space; a subclass gives it.
        /// </summary>
        internal virtual Vector2 localSize => Vector2.zero;

        /// <summary>
        /// Enabled, on an active object, and not on a body whose simulation is off: what the
        /// physics queries see.
        /// </summary>
        internal bool inPhysicsWorld
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                var body = GetComponentInParent<Rigidbody2D>();
                return body == null || body.simulated;
            }
        }

        internal bool OverlapsPoint(Vector2 point)
        {
            var box = bounds;
            return Math.Abs(point.x - box.center.x) <= box.extents.x && Math.Abs(point.y - box.center.y) <= box.extents.y;
        }
    }
}
