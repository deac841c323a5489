// Plain engine stand-in (not Unity's code): a 2D body keeps its settings; nothing moves it.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        /// <summary>
        /// Off takes the body and its colliders out of the physics queries (Physics2D).
        /// </summary>
        public bool simulated { get; set; } = true;
    }
}
