/*
 * Android backend for the Fabric runtime that forwards initialization to a static Java method and
 * returns that method's string unchanged.
 */
using Fabric.Runtime;
using UnityEngine;

namespace Fabric.Runtime.Internal
{
    class AndroidImpl : Impl
    {
        static readonly AndroidJavaClass FabricInitializer = new AndroidJavaClass("io.fabric.unity.android.FabricInitializer");

        public AndroidImpl() : base()
        { }

        public override string Initialize()
        {
            return FabricInitializer.CallStatic<string>("JNI_InitializeFabric");
        }
    }
}
