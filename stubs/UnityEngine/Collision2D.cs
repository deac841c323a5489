// Plain engine stand-in (not Unity's code): what the host passes to OnCollisionEnter2D / OnCollisionExit2D.
namespace UnityEngine
{
    /// <summary>
    /// There is no simulation, so a contact names only the other side.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;
    }
}
