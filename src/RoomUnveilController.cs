/*
 * Plays a room's reveal once: the first touch starts the spine "out" animation and a one-second
 * linear background fade, and onRoomUnveiled fires when the fade ends; later touches are ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class RoomUnveilController : MonoBehaviour {

	public enum State {
		None, Unveiling, Unveiled
	}

	public UnityEvent onRoomUnveiled;

	public SpriteRenderer backgroundImage;
	public Spine.Unity.SkeletonAnimation spineAnimation;

	private State _state;

	public void OnTouch () {
		if (_state == State.None) {
			_state = State.Unveiling;
			StartCoroutine(Unveiling());
		}
	}

	private IEnumerator Unveiling () {
		spineAnimation.state.SetAnimation(0, "out", false);
		yield return backgroundImage.DOFade(0, 1.0f).SetEase(Ease.Linear).WaitForCompletion();
		_state = State.Unveiled;
		onRoomUnveiled.Invoke();
	}
}
