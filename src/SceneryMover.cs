/*
 * Scrolls a fixed set of scenery elements leftward as an endless loop. Setup lays them edge to
 * edge with the first centred on x=0 and sums their widths. Each LateUpdate while moving,
 * FoldItems sends elements that have left on the left to the far right end and rotates the list,
 * then MoveItems lays all of them out again from the first. Speed changes can be eased over 2 s.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SceneryMover : MonoBehaviour {
	public float speed = 1;
	public List<SceneryElement> items;
	public bool autostart;

	private bool _shouldMove;
	private float _totalOffset;
	private float _currentSpeed;
 	private Tween _speedTween;

	private void Start() {
		this.Setup();

		if (this.autostart) {
			this.StartMoving(false);
		}
	}

	private void Setup() {
		// Starts half a width to the left so the first element's centre lands on 0.
		float x = -this.items[0].width / 2f;
		foreach (var element in this.items) {
			x += element.width / 2;
			var pos = element.transform.localPosition;
			pos.x = x;
			element.transform.localPosition = pos;
			x += element.width / 2;
			this._totalOffset += element.width;

			element.gameObject.SetActive(true);
		}
	}

	public void StartMoving(bool animated) {
        // A running stop is killed first, so its OnKill cannot undo this start.
        if (_speedTween != null) {
            _speedTween.Kill();
        }
		this._shouldMove = true;
		if (animated) {
			     this._currentSpeed = 0;
			this._speedTween = DOTween.To(() => {
				return this._currentSpeed;
			}, (newValue) => {
				_currentSpeed = newValue;
			},
			this.speed, 2f).SetEase(Ease.InCubic).OnComplete(() => {
                _speedTween = null;
            });
		}
		else {
			this._currentSpeed = this.speed;
		}
	}

	/// <summary>
	/// Motion continues until the animated stop completes or is killed; a fresh StartMoving kills
	/// the tween and then sets _shouldMove back to true.
	/// </summary>
	public void StopMoving(bool animated) {
		if (animated) {
            if (_speedTween != null) {
                _speedTween.Kill();
            }
			this._speedTween = DOTween.To(() => {
				return this._currentSpeed;
			},
			(newValue) => {
				_currentSpeed = newValue;
			},
			0f, 2f).SetEase(Ease.InCubic).OnComplete(() => {
                _speedTween = null;
                this._shouldMove = false;
            }).OnKill(() => {
				this._shouldMove = false;
			});
		}
		else {
			this._shouldMove = false;
		}
	}

	private void LateUpdate() {
		if (!this._shouldMove) {
			return;
		}
		var distance = Time.deltaTime * this._currentSpeed;
		this.FoldItems(distance);
		this.MoveItems(distance);
	}

	private void MoveItems(float distance) {
        bool isFirst = true;
		var x = 0f;
		foreach (var element in this.items) {
			// Calculate new x for element
			x += element.width / 2;
			if (isFirst) {
				// Only the first element keeps its own position; each later one is placed right
				// after the previous, so the row stays edge to edge.
				x = element.transform.localPosition.x - distance;
				isFirst = false;
			}
			// Position element
			var localPosition = element.transform.localPosition;
			localPosition.x = x;
			element.transform.localPosition = localPosition;
			x += element.width / 2;
		}
	}

	private void FoldItems(float distance) {
		int amount = 0;
		foreach (var element in this.items) {
			var localPosition = element.transform.localPosition;
			localPosition.x -= distance;
			// An element counts as gone once it is more than a full width left of 0, and is placed
			// at the end with its overshoot kept. Example: total 60, width 20, x=-23 gives 60 - 20
			// - 3 = 37.
			if (localPosition.x < -element.width) {
				// Position at end
				localPosition.x = this._totalOffset - element.width - (-element.width - localPosition.x);
				element.transform.localPosition = localPosition;
				amount++;
			}
		}
		// Moves as many elements from the front of the list to the back as were folded, matching
		// the left-to-right order MoveItems lays out.
		for (int i = 0; i < amount; i++) {
			// Move element to end of the lsit
			var element = this.items[0];
			this.items.RemoveAt(0);
			this.items.Add(element);
		}
	}
}
