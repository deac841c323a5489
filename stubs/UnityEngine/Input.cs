// Plain engine stand-in (not Unity's code): input comes from the host; a key pressed with
// Engine.PressKey is down during the next frame. The host sets the touches as well
// (EngineInput.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // ------------------------------------------------------------------
        // Touches
        // ------------------------------------------------------------------
        public static int touchCount => touches.Count;

        /// <summary>
        /// The touch at the index, 0 to touchCount - 1; another index throws, as in Unity.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }
}
