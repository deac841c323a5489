// Plain engine stand-in (not Unity's code): input comes from the host; a key pressed with
// Engine.PressKey is down during the next frame. The host sets the touches and the mouse as well
// (EngineInput.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// True during the frame in which the virtual button (e.g. "Jump") went down.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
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

        // ------------------------------------------------------------------
        // Mouse
        // ------------------------------------------------------------------
        /// <summary>
        /// In screen pixels, (0, 0) at the bottom left.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// True during the frame in which the button (0 left, 1 right, 2 middle) went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown.Contains(button);
        }
    }
}
