// Plain engine stand-in (not Unity's code): UnityEngine.Random drawing from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        // 2^24 steps between 0 and 1, as many as a float can tell apart near 1.
        private const int FloatSteps = 1 << 24;

        private static readonly object gate = new object();
        private static System.Random generator = new System.Random();

        /// <summary>
        /// Restarts the sequence from the seed, so the same seed gives the same draws.
        /// </summary>
        public static void InitState(int seed)
        {
            lock (gate)
            {
                generator = new System.Random(seed);
            }
        }

        /// <summary>
        /// An int in [minInclusive, maxExclusive): Range(0, 2) is 0 or 1. Equal bounds give min;
        /// when min is above max the draw is in (max, min].
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            lock (gate)
            {
                if (minInclusive < maxExclusive)
                {
                    return generator.Next(minInclusive, maxExclusive);
                }
                if (minInclusive > maxExclusive)
                {
                    return generator.Next(maxExclusive, minInclusive) + 1;
                }
                return minInclusive;
            }
        }

        /// <summary>
        /// A float in [minInclusive, maxInclusive], both ends included; swapped bounds give a
        /// draw between them as well.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t;
            lock (gate)
            {
                t = generator.Next(0, FloatSteps + 1) / (float)FloatSteps;
            }
            if (t >= 1f)
            {
                return maxInclusive;
            }
            float value = minInclusive + (maxInclusive - minInclusive) * t;
            float low = minInclusive < maxInclusive ? minInclusive : maxInclusive;
            float high = minInclusive < maxInclusive ? maxInclusive : minInclusive;
            return value < low ? low : (value > high ? high : value);
        }
    }
}
