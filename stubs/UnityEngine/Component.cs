// Plain engine stand-in (not Unity's code): components live on a GameObject; a Behaviour can be
// switched on and off, which runs OnEnable / OnDisable while its object is active.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Component, there is no CompareTag, SendMessage or BroadcastMessage here.
    /// </summary>
    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject => attachedTo;

        public Transform transform => attachedTo.transform;

        public override string name
        {
            get { return attachedTo.name; }
            set { attachedTo.name = value; }
        }

        public string tag
        {
            get { return attachedTo.tag; }
            set { attachedTo.tag = value; }
        }

        public T GetComponent<T>()
        {
            return attachedTo.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return attachedTo.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return attachedTo.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return attachedTo.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return attachedTo.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return attachedTo.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>
        /// Sets the flag without running OnEnable or OnDisable, unlike enabled; Unity's Behaviour
        /// has no such member.
        /// </summary>
        internal bool enabledValue
        {
            set { isEnabled = value; }
        }

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }
}
