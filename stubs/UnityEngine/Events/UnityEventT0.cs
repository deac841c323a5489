// Plain engine stand-in (not Unity's code): an event with one argument, wired in scenes.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        /// <summary>
        /// Calls the listeners in the order they were added.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (var call in Calls<UnityAction<T0>>())
            {
                call(arg0);
            }
        }
    }
}
