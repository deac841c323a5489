/*
 * Returns true or false with equal chance; Random.Range with ints excludes 2, so the draw is 0 or
 * 1.
 */
using UnityEngine;

public static class RandomUtils
{
    public static bool TrueOrFalse()
    {
        return Random.Range(0, 2) == 0;
    }
}
