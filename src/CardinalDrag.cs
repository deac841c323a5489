/*
 * Turns a touch that starts on a child collider of this object into a single up, right, down or
 * left drag event. The finger is caught on touch-down and followed each LateUpdate, in this
 * object's local axes. The event is raised once the drag is long enough, and tracking is then
 * dropped. Lifting the finger earlier cancels the drag.
 */
using System;
using Lean.Touch;
using UnityEngine;


public class CardinalDrag : MonoBehaviour
{

	/// <summary>
	/// The empty default handler means the event can be raised with no subscribers.
	/// </summary>
	public event Action<GameObject, Vector3> OnDragInDirection = (GameObject a, Vector3 b) => {};

	private LeanFinger touchFinger;
	private GameObject touchObject;

	/// <summary>
	/// Minimum drag length, measured in this object's local units.
	/// </summary>
	public float dragThreshold = 0.25f;

    private Vector3 touchStartPosition = Vector3.zero;
		
	private void OnEnable()
	{
		LeanTouch.OnFingerDown += OnFingerDown;
		LeanTouch.OnFingerUp += OnFingerUp;
	}

	private void OnDisable()
	{
		LeanTouch.OnFingerDown -= OnFingerDown;
		LeanTouch.OnFingerUp -= OnFingerUp;
	}

	void OnFingerDown(LeanFinger finger) {
		
		// Touch position in world coordinates
        Vector3 touchPosition = finger.GetWorldPosition(0.0f);
		
        // Check if the collider we are attached to is hit by the touch
        Collider2D hit = Physics2D.OverlapPoint(touchPosition);

		// Only a collider on a direct child of this object starts a drag. OverlapPoint returns one
		// collider, so an overlapping collider can hide the child.
		if (hit != null && hit.gameObject.transform.parent != null && gameObject == hit.gameObject.transform.parent.gameObject) {

            // A vector transform ignores position and applies only rotation and scale. The current
            // touch gets the same transform, so their difference is along local axes.
            touchStartPosition = gameObject.transform.InverseTransformVector(touchPosition.x, touchPosition.y, 0);
			touchObject = hit.gameObject;
			touchFinger = finger;
		}
	}

	void OnFingerUp(LeanFinger finger) {
		// Lifting before the threshold is reached cancels the drag without an event.
		touchFinger = null;
		touchObject = null;
	}

	void LateUpdate() {

		if (touchFinger != null) {

			// Touch position in world coordinates
			Vector3 touchPosition = touchFinger.GetWorldPosition(0.0f);

			// Touch position relative to this object
            Vector3 localTouchPosition = transform.InverseTransformVector(touchPosition.x, touchPosition.y, 0);

            Vector3 direction = GetDragDirection(touchStartPosition, localTouchPosition);

			if (direction != Vector3.zero) {
				OnDragInDirection(touchObject, direction);
				// Clearing here makes each touch fire at most once, even if the finger keeps
				// moving.
				touchFinger = null;
				touchObject = null;
			}
			
		}
	}

	Vector3 GetDragDirection(Vector3 startPosition, Vector3 endPosition) {

		Vector3 direction = Vector3.zero;

		Vector3 dragVector = endPosition - startPosition;
        
		if (dragVector.magnitude >= dragThreshold) {

			Vector3 normalizedDirection = dragVector.normalized;

			// Discretize normalizedDirection
			float bestFit = float.MaxValue;
			// Picks the nearest unit axis; normalized (0.8, 0.6) is about 0.63 from right and 0.89
			// from up, so it counts as right. An exact tie keeps the earlier axis in the order up,
			// right, down, left.
			foreach(Vector3 possibleDirection in new Vector3[] {Vector3.up, Vector3.right, Vector3.down, Vector3.left}) {
				float distance = Vector3.Distance(normalizedDirection, possibleDirection);
				if (bestFit > distance) {
					bestFit = distance;
					direction = possibleDirection;
				}
			}
		}

		return direction;

	}
}
