// Plain engine stand-in (not Unity's code): one finger on the screen, as the host reports it.
namespace UnityEngine
{
    public struct Touch
    {
        /// <summary>
        /// In screen pixels, (0, 0) at the bottom left.
        /// </summary>
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
