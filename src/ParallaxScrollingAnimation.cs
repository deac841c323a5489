using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves several planes vertically at the same time. Run snaps each plane to its startingOffset and
/// eases it back to the y it had. RunReverse eases each plane from its current y to startingOffset.
/// Each run records the y it started from, so Reset can put the planes back.
/// </summary>
public class ParallaxScrollingAnimation: MonoBehaviour 
{
	[System.Serializable]
	public class Plane
	{
		public GameObject gameObject;
		public float startingOffset;
		public float lastStartingPosition;
	}

	public List<Plane> planes;

	public void Run(float duration, float delay, System.Action onFinished) {
		// Run and RunReverse share RunAnimation and differ only in the reverse flag.
		StartCoroutine(RunAnimation(duration,delay,onFinished,false));
	}

	public void RunReverse(float duration, float delay, System.Action onFinished) {
		StartCoroutine(RunAnimation (duration, delay,onFinished, true));
	}

	private IEnumerator RunAnimation(float duration, float delay, System.Action onFinished, bool reverse) {
		Sequence sequence = DOTween.Sequence();
		// The delay applies once to the whole sequence, not to each plane.
		sequence.SetDelay(delay);
		foreach(Plane plane in planes) {
			var localPos = plane.gameObject.transform.localPosition;
			// Overwritten on every run, so Reset restores the y from the most recent run.
			plane.lastStartingPosition = localPos.y;

			if(!reverse) {
				// Example: a plane at y 0 with startingOffset -5 jumps to -5, then eases back to 0
				// over duration.
				plane.gameObject.transform.localPosition = new Vector3(localPos.x, plane.startingOffset, localPos.z);
				// Every tween is inserted at time 0, so all planes move together and the sequence
				// lasts as long as duration.
				sequence.Insert(0, plane.gameObject.transform.DOLocalMoveY(localPos.y, duration).SetEase(Ease.InOutCubic));
			} 
			else {
				sequence.Insert(0, plane.gameObject.transform.DOLocalMoveY(plane.startingOffset, duration).SetEase(Ease.InOutCubic));
			}
		}
		yield return sequence.WaitForCompletion();
		// Invoked only after the whole sequence completes.
		onFinished();
	}

	public void Reset() {
		foreach(Plane plane in planes) {
			var localPos = plane.gameObject.transform.localPosition;
			localPos.y = plane.lastStartingPosition;
			plane.gameObject.transform.localPosition = localPos;
		}
	}
}
