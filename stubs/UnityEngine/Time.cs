// Plain engine stand-in (not Unity's code): the clock, advanced by the host one fixed step a frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;

        public static float deltaTime => Engine.frameDelta;

        public static int frameCount => Engine.frameCount;
    }
}
