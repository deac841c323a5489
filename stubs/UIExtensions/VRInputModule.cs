// UI Extensions stand-in (own code, written from the game's callers): the input module that a
// VRCursor reports to. It keeps the cursor's position; a submit presses and releases the object
// through the engine's pointer events.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject obj)
        {
        }

        public static void PointerExit(GameObject obj)
        {
        }

        public static void PointerSubmit(GameObject obj)
        {
            Engine.PointerDown(obj);
            Engine.PointerUp(obj);
        }
    }
}
