/*
 * Shows a room in one of its states by toggling three object groups, forwards the unveil signal
 * only while in Unveil, and shows a delayed, animated highlight hint.
 */
using System;
using System.Collections;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

[RequireComponent(typeof(RoomId))]
public class RoomView : View {

	public enum State {
		None, Locked, Unveil, Unlocked
	}

	public event Action onUnveiled = delegate {};

	public const int HINT_TIME = 15;

	public GameObject[] lockedItems;
	public GameObject[] lockingItems;
	public GameObject[] unveilItems;

	public GameObject highlight;

	private State _state;

	public string id { get { return GetComponent<RoomId>().id; } }

	/// <summary>
	/// Locked items show in Unlocked and Unveil, unveil items only in Unveil, and locking items
	/// only in Locked; None hides all three groups.
	/// </summary>
	public void SetState (State state) {
		foreach (GameObject item in lockedItems) {
			item.gameObject.SetActive(state == State.Unlocked || state == State.Unveil);
		}
		foreach (GameObject item in unveilItems) {
			item.gameObject.SetActive(state == State.Unveil);
		}
		foreach (GameObject item in lockingItems) {
			item.gameObject.SetActive(state == State.Locked);
		}
		_state = state;
	}

	public void OnUnveiled () {
		if (_state == State.Unveil) {
			onUnveiled();
		}
	}

	public void ShowHighlight () {
		if (highlight == null) {
			return;
		}

		StartCoroutine(ActivateHighlight());
	}

	/// <summary>
	/// The highlight appears HINT_TIME (15) seconds after the request, and its DOTween animation is
	/// restarted from the beginning.
	/// </summary>
	private IEnumerator ActivateHighlight () {
		yield return new WaitForSeconds(HINT_TIME);
		highlight.SetActive(true);

		DOTweenAnimation tween = highlight.GetComponent<DOTweenAnimation>();
		if (tween != null) {
			tween.tween.Restart(true);
		}
	}

	public void HideHighlight () {
		if (highlight == null) {
			return;
		}

		// Stopping every coroutine cancels a pending ActivateHighlight, so hiding during the
		// 15-second wait keeps the highlight from appearing.
		StopAllCoroutines();
		DOTweenAnimation dotween = highlight.GetComponent<DOTweenAnimation>();
		if (dotween != null) {
			dotween.tween.Pause();
		}
		highlight.SetActive(false);
	}
}
