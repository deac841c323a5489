/*
 * Stand-in: own code written from the game's callers, replacing the rest of the game's LitJson
 * fork. Marks a field or property that JsonMapper skips when writing and/or reading.
 */
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
        public JsonIgnoreAttribute(JsonIgnoreWhen usage)
        {
            Usage = usage;
        }

        public JsonIgnoreWhen Usage { get; }
    }
}
