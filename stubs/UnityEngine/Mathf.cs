// Plain engine stand-in (not Unity's code): float helpers with Unity's semantics.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// 1 for zero and positive values, -1 for negative ones (never 0, unlike Math.Sign).
        /// </summary>
        public static float Sign(float f)
        {
            return f >= 0f ? 1f : -1f;
        }

        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        /// <summary>
        /// Clamps the value to [0, 1].
        /// </summary>
        public static float Clamp01(float value)
        {
            if (value < 0f)
            {
                return 0f;
            }
            if (value > 1f)
            {
                return 1f;
            }
            return value;
        }

        /// <summary>
        /// Largest integer not above f: -0.5 gives -1.
        /// </summary>
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }
}
