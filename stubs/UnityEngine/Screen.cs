// Plain engine stand-in (not Unity's code): the device's screen size in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Engine.SetScreenSize changes it; 1920 after Engine.Reset.
        /// </summary>
        public static int width { get; internal set; } = Engine.DefaultScreenWidth;

        /// <summary>
        /// Engine.SetScreenSize changes it; 1080 after Engine.Reset.
        /// </summary>
        public static int height { get; internal set; } = Engine.DefaultScreenHeight;
    }
}
