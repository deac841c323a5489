/*
 * Forwards each Nitro component found on a collider entering this 2D trigger to a serialized
 * event; colliders without one are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class NitroTrigger : MonoBehaviour
{
    [System.Serializable]
    public class NitroEvent : UnityEvent<Nitro> { }

    public NitroEvent onNitroTriggered;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Nitro nitro = collision.GetComponent<Nitro>();

        if (nitro != null)
        {
            onNitroTriggered.Invoke(nitro);
        }
    }
}
