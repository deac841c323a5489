// Plain engine stand-in (not Unity's code): the listeners a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
