// UI Extensions stand-in (own code, written from the game's callers): the input module that a
// VRCursor reports to. It keeps the cursor's position and the object under it; a submit presses
// and releases that object through the engine's pointer events.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        /// <summary>
        /// The object the cursor entered last and has not left, or null.
        /// </summary>
        public static GameObject pointedObject { get; private set; }

        public static void PointerEnter(GameObject obj)
        {
            pointedObject = obj;
        }

        public static void PointerExit(GameObject obj)
        {
            if (pointedObject == obj)
            {
                pointedObject = null;
            }
        }

        public static void PointerSubmit(GameObject obj)
        {
            Engine.PointerDown(obj);
            Engine.PointerUp(obj);
        }
    }
}
