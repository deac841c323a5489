/*
 * Passes every 2D trigger entry on this object to a serializable UnityEvent, so handlers can be
 * wired in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnter : MonoBehaviour
{
    [Serializable]
    public class Collider2DEvent : UnityEvent<Collider2D> { }
    
    public Collider2DEvent onTriggerEnter;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        onTriggerEnter.Invoke(collision);
    }
}
