/*
 * Builds a strip of randomly ordered scenery pieces laid edge to edge to one side of this object
 * and keeps it endless: each frame, a piece more than shiftDistance behind the anchor moves to the
 * far end of the strip. FinishWith stops this recycling and hides pieces at least shiftDistance
 * ahead of the anchor, optionally putting a closing element in place of the nearest one. Each
 * piece needs a SceneryElement whose width is its extent along x.
 */
using DorteTro.Shared.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneryElement : MonoBehaviour {
	public float width;
}

public class SceneryElementSpawner : MonoBehaviour {
	public enum Direction {
		Left,
		Right
	}

	public Direction direction;
	public int amountElements = 4;
	public float shiftDistance = 60;
	public Transform positionAnchor;
	public bool deactivatePrefabsOnAwake;
	public GameObject[] prefabs;

	private List<SceneryElement> _sceneryElements = new List<SceneryElement>();
	/// <summary>
	/// Local distance from the first piece's centre to the far edge of the strip; grows each time a
	/// piece is appended or recycled.
	/// </summary>
	private float _currentXOffset;
	private bool _shouldSpawn;

	private void Start() {
		if (this.deactivatePrefabsOnAwake) {
			for (int i = 0; i < this.prefabs.Length; i++) {
				this.prefabs[i].SetActive(false);
			}
		}
		this.InitializeSceneryElements();
		this._shouldSpawn = true;
	}

	public void Finish() {
		this.FinishWith(null);
	}

	public void FinishWith(SceneryElement element) {
		this._shouldSpawn = false;
		if (this.direction == Direction.Left) {
			this._sceneryElements.Sort((SceneryElement x, SceneryElement y) => {
				return y.transform.position.x.CompareTo(x.transform.position.x);
			});
		}
		else {
			this._sceneryElements.Sort((SceneryElement x, SceneryElement y) => {
				return x.transform.position.x.CompareTo(y.transform.position.x);
			});
		}
		var anchorPosition = this.positionAnchor.position.x;
		var hasAdded = false;
		for (int i = 0; i < this._sceneryElements.Count; i++) {
			var sceneryElement = this._sceneryElements[i];
			float x = sceneryElement.transform.position.x;
			// Pieces less than shiftDistance ahead of the anchor stay visible.
			if (this.direction == Direction.Left && x > anchorPosition - this.shiftDistance || this.direction == Direction.Right && x < anchorPosition + this.shiftDistance) {
				continue;
			}
			if (element != null && !hasAdded) {
				// Aligns the element's left edge with the hidden piece's left edge. Example: piece
				// at x=100, width 20, element width 10 gives 100 - 10 + 5 = 95.
				var newX = x - (sceneryElement.width / 2) + (element.width / 2);
				var pos = element.transform.position;
				pos.x = newX;
				element.transform.position = pos;
				element.gameObject.SetActive(true);
				hasAdded = true;
			}
			sceneryElement.gameObject.SetActive(false);
		}
		this._shouldSpawn = false;
	}

	private void InitializeSceneryElements() {
        // Prepare an item pool, so we could remove repeating items in a row
		List<GameObject> itemPool = new List<GameObject>(this.prefabs);
		// Taking from the end of a shuffled copy lays every prefab once before any repeats; across
		// a refill the same prefab can still come twice in a row.
		itemPool.Shuffle();
		for (int i = 0; i < this.amountElements; i++) {
            // Refill pool when exhausted
            if (itemPool.Count == 0) {
				itemPool.AddRange(this.prefabs);
				itemPool.Shuffle();
			}

            // Get new item from item pool
			GameObject prefabElement = itemPool[itemPool.Count-1];
			itemPool.RemoveAt(itemPool.Count-1);
			GameObject instance = Instantiate(prefabElement);
			SceneryElement element = instance.GetComponent<SceneryElement>();
			instance.transform.SetParent(this.transform);
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = Vector3.zero;
			instance.SetActive(true);
			// The first piece sits centred on the spawner; later ones add half their width first.
			// Example: widths 10 then 20 give centres 0 and 15, leaving the offset at 25.
			this._currentXOffset += this._sceneryElements.Count != 0 ? element.width / 2 : 0;
			var position = instance.transform.localPosition;
			position.x = this.direction == Direction.Left ? -this._currentXOffset : this._currentXOffset;
			instance.transform.localPosition = position;
			this._currentXOffset += element.width / 2;
			this._sceneryElements.Add(element);
		}
	}

	private void Update() {
		if (!this._shouldSpawn) {
			return;
		}
		var anchorPosition = this.positionAnchor.position.x;
		for (int i = 0; i < this._sceneryElements.Count; i++) {
			var element = this._sceneryElements[i];
			if (this.ShouldShift(element, anchorPosition)) {
				// Shift this element
				var localPosition = element.transform.localPosition;
				this._currentXOffset += element.width / 2;
				localPosition.x = this.direction == Direction.Left ? -this._currentXOffset : this._currentXOffset;
				element.transform.localPosition = localPosition;
				this._currentXOffset += element.width / 2;
			}
		}
	}

	private bool ShouldShift(SceneryElement element, float x) {
		return this.direction == Direction.Left ? element.transform.position.x - x > this.shiftDistance : x - element.transform.position.x > this.shiftDistance;
	}
}
