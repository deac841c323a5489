/*
 * Forwards pointer down and up events from the event system to a C# event and to inspector
 * UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TouchTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private Collider2D _collider;

	public UnityEvent onTouchEvent;
	public UnityEvent onTouchReleasedEvent;
	/// <summary>
	/// Empty default handler, so raising it needs no null check.
	/// </summary>
	public event Action onTouched = () => {};

	private void Awake() {
		_collider = GetComponent<Collider2D>();

		if (_collider == null) {
			Debug.LogWarningFormat("[TouchTrigger] Collider2D missing on object {0}", gameObject.name);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Code subscribers run before the inspector-wired handlers.
		onTouched();
		onTouchEvent.Invoke();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		onTouchReleasedEvent.Invoke();
	}
}
