// Plain engine stand-in (not Unity's code): the host's side of the device: screen size, touches, mouse and pointer events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const int DefaultScreenWidth = 1920;
        public const int DefaultScreenHeight = 1080;

        private static readonly List<KeyCode> pressedKeys = new List<KeyCode>();
        private static readonly List<int> pressedMouseButtons = new List<int>();
        private static readonly List<string> pressedButtons = new List<string>();

        /// <summary>
        /// The key goes down in the next frame and is up again after it.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        /// <summary>
        /// The virtual button (e.g. "Jump") goes down in the next frame and is up again after it.
        /// </summary>
        public static void PressButton(string buttonName)
        {
            pressedButtons.Add(buttonName);
        }

        /// <summary>
        /// The screen's size in pixels from now on; Engine.Reset goes back to 1920 x 1080.
        /// </summary>
        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// The fingers on the screen from now on, as given, phases included: Input reports them
        /// until the host sets others. No arguments lifts every finger.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches.Clear();
            Input.touches.AddRange(touches);
        }

        /// <summary>
        /// Where the mouse is from now on, in screen pixels.
        /// </summary>
        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>
        /// The button goes down in the next frame and is up again after it.
        /// </summary>
        public static void PressMouseButton(int button)
        {
            pressedMouseButtons.Add(button);
        }

        /// <summary>
        /// What the event system does when a finger goes down on the target: OnPointerDown runs
        /// on the first object, from the target up through its parents, that is active and has an
        /// enabled handler, on each handler there. Returns that object, or null when none handles
        /// it.
        /// </summary>
        public static GameObject PointerDown(GameObject target)
        {
            return ExecuteHierarchy<IPointerDownHandler>(target, (handler, eventData) => handler.OnPointerDown(eventData));
        }

        /// <summary>
        /// The same for the finger going up: OnPointerUp.
        /// </summary>
        public static GameObject PointerUp(GameObject target)
        {
            return ExecuteHierarchy<IPointerUpHandler>(target, (handler, eventData) => handler.OnPointerUp(eventData));
        }

        /// <summary>
        /// A handler's exception is logged and the others still run, as in Unity.
        /// </summary>
        private static GameObject ExecuteHierarchy<T>(GameObject target, Action<T, PointerEventData> execute)
        {
            var eventData = new PointerEventData();
            for (var t = target == null ? null : target.transform; t != null; t = t.parent)
            {
                var go = t.gameObject;
                var handlers = go.activeInHierarchy
                    ? go.components.Where(c => c is T && (!(c is Behaviour behaviour) || behaviour.isActiveAndEnabled)).Cast<T>().ToList()
                    : new List<T>();
                if (handlers.Count == 0)
                {
                    continue;
                }
                foreach (var handler in handlers)
                {
                    try
                    {
                        execute(handler, eventData);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
                return go;
            }
            return null;
        }

        private static void ResetInput()
        {
            pressedKeys.Clear();
            Input.keysDown.Clear();
            SetScreenSize(DefaultScreenWidth, DefaultScreenHeight);
            Input.touches.Clear();
            Input.mousePosition = Vector3.zero;
            pressedMouseButtons.Clear();
            Input.mouseButtonsDown.Clear();
            pressedButtons.Clear();
            Input.buttonsDown.Clear();
        }

        /// <summary>
        /// At the start of a frame: the keys pressed since the last one go down.
        /// </summary>
        private static void UpdateInput()
        {
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(pressedKeys);
            pressedKeys.Clear();
            Input.mouseButtonsDown.Clear();
            Input.mouseButtonsDown.UnionWith(pressedMouseButtons);
            pressedMouseButtons.Clear();
            Input.buttonsDown.Clear();
            Input.buttonsDown.UnionWith(pressedButtons);
            pressedButtons.Clear();
        }
    }
}
