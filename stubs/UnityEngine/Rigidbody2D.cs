// Plain engine stand-in (not Unity's code): a 2D body keeps its settings; nothing moves it.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        /// <summary>
        /// Off takes the body and its colliders out of the physics queries (Physics2D).
        /// </summary>
        public bool simulated { get; set; } = true;

        /// <summary>
        /// A kinematic body is not moved by forces.
        /// </summary>
        public bool isKinematic { get; set; }

        /// <summary>
        /// World units per second; nothing moves the body by it.
        /// </summary>
        public Vector2 velocity { get; set; }

        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>
        /// Changes the velocity as one physics step of the frame would, the body's mass being 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
            }
        }
    }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }
}
