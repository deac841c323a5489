/*
 * Flags for when a member is skipped. Serializing | Deserializing (3) skips the member in both
 * directions.
 */
using System;

namespace LitJson
{
    [Flags]
    public enum JsonIgnoreWhen
    {
        Never = 0,
        Serializing = 1,
        Deserializing = 2
    }
}
