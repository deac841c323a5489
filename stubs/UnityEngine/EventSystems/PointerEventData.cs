// Plain engine stand-in (not Unity's code): what a pointer handler receives; Engine.PointerDown / PointerUp make it.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The game's handlers read nothing from it yet.
    /// </summary>
    public class PointerEventData
    {
    }
}
