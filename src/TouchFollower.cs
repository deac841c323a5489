/*
 * Records where a single finger is on the screen while it lies over this object's 2D collider.
 * Every frame it converts the touch to world space with the main camera. The position updates only
 * while the touch is inside the collider, so it keeps the last point that was inside.
 */
using UnityEngine;

public class TouchFollower : MonoBehaviour {

	private Collider2D _collider;

	public bool isTouched { get; private set; }
	public Vector2 position;
	public bool catchAll;

	private void Awake() {
		_collider = GetComponent<Collider2D>();

		if (_collider == null) {
			Debug.LogWarningFormat("[TouchTrigger] Collider2D missing on object {0}", gameObject.name);
		}
	}

	private void Update() {

		// A held but still finger is in the Stationary phase, so isTouched is false until it moves
		// again.
		if (IsTouched()) {
			Vector3 touchPos = GetTouchPosition();
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(touchPos);
            Vector2 worldTouchPos = new Vector2(worldPos.x, worldPos.y);
            if (OverlapsWithCollider(worldTouchPos)) {
                position = worldTouchPos;
            }
			isTouched = true;
		} else {
			isTouched = false;
		}
	}

	private bool OverlapsWithCollider(Vector2 touchPos)
	{
		bool doesOverlap = false;
		if (!catchAll)
		{
			// OverlapPoint returns one collider, so another collider on top can hide this one;
			// catchAll checks all colliders under the point.
			doesOverlap = _collider == Physics2D.OverlapPoint(touchPos);
		}
		else
		{
			var collidersUnderTouch = new System.Collections.Generic.List<Collider2D>(Physics2D.OverlapPointAll(touchPos));
			doesOverlap = collidersUnderTouch.Contains(_collider);
		}
		return doesOverlap;
	}

	private Vector3 GetTouchPosition() {
		return Input.GetTouch(0).position;
	}

	private bool IsTouched() {
		// A second finger also reads as no touch.
		return Input.touchCount == 1 && (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved);
	}

}
