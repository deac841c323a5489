// Plain engine stand-in (not Unity's code): the keyboard keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        // The Android back button arrives as Escape.
        Escape = 27
    }
}
