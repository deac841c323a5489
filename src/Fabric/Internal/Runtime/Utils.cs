/*
 * Writes debug-level messages to Android logcat by calling android.util.Log.d through JNI, using
 * the kit name as the tag.
 */
using UnityEngine;

namespace Fabric.Internal.Runtime
{
    public static class Utils
    {
        //
        // Methods
        //
        public static void Log(string kit, string message)
        {
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.util.Log");
            androidJavaClass.CallStatic<int>("d", new object[]
            {
                kit,
                message
            });
        }
    }
}
