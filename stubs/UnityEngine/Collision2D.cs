// Plain engine stand-in (not Unity's code): what the host passes to OnCollisionEnter2D / OnCollisionExit2D.
namespace UnityEngine
{
    /// <summary>
    /// There is no simulation, so a contact carries nothing the game reads yet.
    /// </summary>
    public class Collision2D
    {
    }
}
