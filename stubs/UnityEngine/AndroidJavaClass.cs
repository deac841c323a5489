// Plain engine stand-in (not Unity's code): a Java class on the device; there is no Android runtime here.
namespace UnityEngine
{
    /// <summary>
    /// Calls are logged and answer the return type's default (null, 0, false).
    /// </summary>
    public class AndroidJavaClass
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.LogFormat("[Engine] AndroidJavaClass {0}.{1}({2}): no Android runtime, returns default", className, methodName, string.Join(", ", args ?? new object[0]));
            return default(ReturnType);
        }
    }
}
