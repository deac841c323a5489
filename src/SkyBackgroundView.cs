/*
 * Activates the sky background container matching an id and deactivates the rest, and raises
 * onStart from Start so its mediator can supply the id.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SkyBackgroundView : View {

	public event Action onStart = delegate {};

	[Serializable]
	public class Background {
		public SkyBackgroundId id;
		public GameObject container;
	}

	public List<Background> backgrounds;

	protected override void Start() {
		base.Start();
		onStart();
	}

	public void SetUp (SkyBackgroundId id) {
		List<Background> datas = backgrounds.FindAll(obj => obj.id == id);
		// An unknown id falls back to the first list entry, so that entry's container is the one
		// shown.
		if (datas.Count == 0) {
			Debug.LogWarningFormat("[SkyBackgroundView::SetUp] Failed to find background for id={0} -> using default", id);
			id = backgrounds[0].id;
		}

		foreach (Background background in backgrounds) {
			background.container.SetActive(background.id == id);
		}
	}
}
