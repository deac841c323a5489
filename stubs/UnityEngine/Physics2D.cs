// Plain engine stand-in (not Unity's code): 2D physics queries against the colliders' world bounds.
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// The collider whose bounds hold the point, the one with the lowest z when several do (as
        /// in Unity); null when none does. Only enabled colliders on active objects count.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return OverlapPointAll(point).FirstOrDefault();
        }

        /// <summary>
        /// Every collider whose bounds hold the point, by increasing z.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Engine.AllGameObjects()
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(collider => collider.inPhysicsWorld && collider.OverlapsPoint(point))
                .OrderBy(collider => collider.transform.position.z)
                .ToArray();
        }
    }
}
