// Plain engine stand-in (not Unity's code): a UI on/off switch that reports each change of its state.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        private bool on;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>
        /// Off for a new toggle. Setting it, from code as well, invokes onValueChanged with the new
        /// state when the state changes, as in Unity.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
