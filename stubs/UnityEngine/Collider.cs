// Plain engine stand-in (not Unity's code): a 3D collider keeps its shape; there is no simulation.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The physics callbacks (OnTriggerEnter, ...) are the host's to call on the scripts.
    /// </summary>
    public class Collider : Behaviour
    {
        /// <summary>
        /// The world-space box around the shape: its local corners through the transform.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                var half = localSize * 0.5f;
                for (int corner = 0; corner < 8; corner++)
                {
                    var local = localCenter + new Vector3(corner % 2 == 0 ? -half.x : half.x, corner % 4 < 2 ? -half.y : half.y, corner < 4 ? -half.z : half.z);
                    var world = transform.TransformPoint(local);
                    min = new Vector3(Math.Min(min.x, world.x), Math.Min(min.y, world.y), Math.Min(min.z, world.z));
                    max = new Vector3(Math.Max(max.x, world.x), Math.Max(max.y, world.y), Math.Max(max.z, world.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>
        /// The shape's center and size in local space; a subclass gives them.
        /// </summary>
        internal virtual Vector3 localCenter => Vector3.zero;

        internal virtual Vector3 localSize => Vector3.zero;
    }
}
