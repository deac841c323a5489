/*
 * A per-member mapping record holding the reflected member, whether it is a field, its type and
 * its ignore flags.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
        public JsonIgnoreWhen Ignore;
    }
}
