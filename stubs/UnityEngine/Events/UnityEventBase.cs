// Plain engine stand-in (not Unity's code): the listener list the UnityEvent types share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// The host wires what a scene wires in the inspector with AddListener. A listener on an
    /// engine object is kept as that object and a method, as the inspector's listeners are, so
    /// Instantiate points a copy's listeners at the copied objects; other listeners (lambdas) are
    /// not copied. A listener whose object was destroyed is skipped, as in Unity.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private List<Listener> listeners = new List<Listener>();

        internal void Add(Delegate call)
        {
            listeners.Add(new Listener(call));
        }

        internal void Remove(Delegate call)
        {
            listeners.RemoveAll(listener => listener.Matches(call));
        }

        /// <summary>
        /// The listeners to call now; those added or removed while they run count from the next
        /// Invoke.
        /// </summary>
        internal List<TDelegate> Calls<TDelegate>() where TDelegate : Delegate
        {
            return listeners.ToList().Select(listener => listener.Bind<TDelegate>()).Where(call => call != null).ToList();
        }

        [Serializable]
        private sealed class Listener
        {
            // Engine.Instantiate copies target (re-pointed inside the copied tree) and method, but
            // not the delegate: a copy binds its own on first use.
            private Object target;
            private MethodInfo method;
            private Delegate call;

            private Listener()
            {
            }

            public Listener(Delegate call)
            {
                this.call = call;
                target = call.Target as Object;
                method = call.Method;
            }

            public bool Matches(Delegate other)
            {
                if (call != null)
                {
                    return call.Equals(other);
                }
                return !ReferenceEquals(target, null) && ReferenceEquals(target, other.Target) && method == other.Method;
            }

            public TDelegate Bind<TDelegate>() where TDelegate : Delegate
            {
                if (!ReferenceEquals(target, null))
                {
                    if (target == null)
                    {
                        return null;
                    }
                    if (call == null)
                    {
                        call = Delegate.CreateDelegate(typeof(TDelegate), target, method);
                    }
                }
                return call as TDelegate;
            }
        }
    }
}
