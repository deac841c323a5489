// Plain engine stand-in (not Unity's code): the device's full-screen movie player; there is no
// screen here, so the request is logged and returns at once.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("[Engine] Full-screen movie " + path);
            return true;
        }
    }
}
