// Lean Touch stand-in (own code, written from the game's callers): a scene's LeanTouch object
// turns the engine's touches into finger events each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>
    /// A touch at an index of Input's list is one finger: it goes down when a touch that is not
    /// ended appears there, follows the touch's position, and is lifted when the touch ends or
    /// leaves the list. A finger lifted at least SwipeThreshold pixels away from where it went down
    /// is a swipe, reported before the finger is up.
    /// </summary>
    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerSwipe;

        public float SwipeThreshold = 100f;

        private readonly Dictionary<int, LeanFinger> fingers = new Dictionary<int, LeanFinger>();

        private void Update()
        {
            for (int index = 0; index < Input.touchCount; index++)
            {
                var touch = Input.GetTouch(index);
                bool touching = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
                if (fingers.TryGetValue(index, out var finger))
                {
                    finger.ScreenPosition = touch.position;
                    if (!touching)
                    {
                        Lift(index);
                    }
                }
                else if (touching)
                {
                    finger = new LeanFinger(touch.position);
                    fingers[index] = finger;
                    OnFingerDown?.Invoke(finger);
                }
            }
            foreach (var index in fingers.Keys.Where(index => index >= Input.touchCount).ToList())
            {
                Lift(index);
            }
        }

        private void Lift(int index)
        {
            var finger = fingers[index];
            fingers.Remove(index);
            if (finger.SwipeScreenDelta.magnitude >= SwipeThreshold)
            {
                OnFingerSwipe?.Invoke(finger);
            }
            OnFingerUp?.Invoke(finger);
        }
    }
}
