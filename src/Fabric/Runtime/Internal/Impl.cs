/*
 * Base backend whose Make factory always returns the Android backend; its own Initialize only logs
 * and returns an empty string, which callers treat as no kits to start.
 */
using Fabric.Internal.Runtime;

namespace Fabric.Runtime.Internal
{
    class Impl
    {
        protected const string Name = "Fabric";

        public Impl()
        { }

        public static Impl Make()
        {
            return new AndroidImpl();
        }

        public virtual string Initialize()
        {
            Utils.Log(Impl.Name, "Method Initialize () is unimplemented on this platform");

            return string.Empty;
        }
    }
}
