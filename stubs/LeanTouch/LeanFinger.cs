// Lean Touch stand-in (own code, written from the game's callers): one finger on the screen,
// followed by LeanTouch from the moment it goes down until it is lifted.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public LeanFinger(Vector2 screenPosition)
        {
            StartScreenPosition = screenPosition;
            ScreenPosition = screenPosition;
        }

        /// <summary>
        /// Where the finger went down, in screen pixels.
        /// </summary>
        public Vector2 StartScreenPosition { get; }

        /// <summary>
        /// Where the finger is now (or was lifted), in screen pixels.
        /// </summary>
        public Vector2 ScreenPosition { get; internal set; }

        /// <summary>
        /// How far the finger moved from where it went down, in screen pixels.
        /// </summary>
        public Vector2 SwipeScreenDelta => ScreenPosition - StartScreenPosition;

        /// <summary>
        /// The world point under the finger, distance in front of the camera (the main one when
        /// none is given).
        /// </summary>
        public Vector3 GetWorldPosition(float distance, Camera camera = null)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            return camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
        }
    }
}
