/*
 * Starts Fabric kits at runtime: the static constructor picks a platform backend, Initialize asks
 * it for a comma-separated list of kit entry points, and each entry is resolved by reflection and
 * invoked. An empty or null list from the backend means nothing runs.
 */
using System;
using System.Reflection;
using UnityEngine;
using Fabric.Runtime.Internal;

namespace Fabric.Runtime
{
    public class Fabric
    {
        static readonly Impl impl;

        public static void Initialize()
        {
            var init = impl.Initialize();
            if (string.IsNullOrEmpty(init))
            {
                return;
            }

            var kits = init.Split(',');
            foreach (var kit in kits)
            {
                Initialize(kit);
            }
        }

        internal static void Initialize(string kitMethod)
        {
            // Splits at the last dot, so "A.B.Init" gives class "A.B" and method "Init".
            var index = kitMethod.LastIndexOf('.');
            var className = kitMethod.Substring(0, index);
            var methodName = kitMethod.Substring(index + 1);

            // A name that does not resolve to a type quietly skips this kit.
            var type = Type.GetType(className);
            if (type == null)
            {
                return;
            }

            var method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (method == null)
            {
                return;
            }

            // ScriptableObject types must be created through CreateInstance; any other type needs
            // a parameterless constructor for Activator.
            var instance = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
            if (instance == null)
            {
                return;
            }

            method.Invoke(instance, new object[0]);
        }

        static Fabric()
        {
            impl = Impl.Make();
        }
    }
}
