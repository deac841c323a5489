// Plain engine stand-in (not Unity's code): the host's side of 2D physics. Nothing is simulated;
// the host says when two colliders start or stop touching, and the engine sends the messages.
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Two colliders, one of them a trigger, start to overlap: each side's scripts get
        /// OnTriggerEnter2D with the other collider.
        /// </summary>
        public static void TriggerEnter(Collider2D a, Collider2D b)
        {
            SendContact("OnTriggerEnter2D", a, b, b);
            SendContact("OnTriggerEnter2D", b, a, a);
        }

        public static void TriggerExit(Collider2D a, Collider2D b)
        {
            SendContact("OnTriggerExit2D", a, b, b);
            SendContact("OnTriggerExit2D", b, a, a);
        }

        /// <summary>
        /// Two solid colliders touch: each side's scripts get OnCollisionEnter2D with a
        /// Collision2D that names the other.
        /// </summary>
        public static void CollisionEnter(Collider2D a, Collider2D b)
        {
            SendContact("OnCollisionEnter2D", a, b, new Collision2D(b));
            SendContact("OnCollisionEnter2D", b, a, new Collision2D(a));
        }

        public static void CollisionExit(Collider2D a, Collider2D b)
        {
            SendContact("OnCollisionExit2D", a, b, new Collision2D(b));
            SendContact("OnCollisionExit2D", b, a, new Collision2D(a));
        }

        /// <summary>
        /// Only colliders in the physics world touch. As in Unity, the scripts get the message even
        /// when disabled.
        /// </summary>
        private static void SendContact(string message, Collider2D receiver, Collider2D other, object argument)
        {
            if (!receiver.inPhysicsWorld || !other.inPhysicsWorld)
            {
                return;
            }
            foreach (var behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                var method = FindMethod(behaviour.GetType(), message, 1);
                if (method == null || behaviour.isDestroyed)
                {
                    continue;
                }
                try
                {
                    method.Invoke(behaviour, new[] { argument });
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException);
                }
            }
        }
    }
}
