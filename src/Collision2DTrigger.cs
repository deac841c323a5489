/*
 * Forwards both trigger and physical 2D contacts to one pair of UnityEvents. Enter and exit fire
 * the same way whichever collider kind is set up, and contact with any other collider counts.
 */
using UnityEngine;
using UnityEngine.Events;

public class Collision2DTrigger : MonoBehaviour
{
    public UnityEvent onCollision;
    public UnityEvent onCollisionExit;

    void OnTriggerEnter2D(Collider2D other)
    {
        onCollision.Invoke();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        onCollision.Invoke();
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        onCollisionExit.Invoke();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        onCollisionExit.Invoke();
    }
}
