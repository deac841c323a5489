using DG.Tweening;
using UnityEngine;

public class WaveMover : MonoBehaviour {
	public float amplitudeY = 1f;
	public float duration = 3f;

	public void Start() {
		var position = this.transform.localPosition;
		// Lowering by half the amplitude centres the bob on the placed position, e.g. amplitude 1
		// swings from y-0.5 to y+0.5.
		position.y -= this.amplitudeY / 2f;
		this.transform.localPosition = position;

		// Bob up and down endlessly, starting at a random point of the wave
		Tweener tween = this.transform.DOLocalMoveY(position.y + this.amplitudeY, this.duration).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
		// fullPosition is a time in seconds, so with duration 3 this offsets the start by at most
		// a third of one leg.
		tween.fullPosition = Random.Range(0f, 1f);
	}
}
