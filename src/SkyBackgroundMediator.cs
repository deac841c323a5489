/*
 * Applies House.currentSkyBackground to the sky view, waiting for the view's Start to raise
 * onStart before calling SetUp.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class SkyBackgroundMediator : EventMediator {

	[Inject]
	public SkyBackgroundView view { get; set; }

	[Inject]
	public Mission mission { get; set; }

	[Inject]
	public House house { get; set; }

	public override void OnRegister () {
		base.OnRegister();
		view.onStart += OnStart;
	}

	private void OnStart () {
		Debug.LogFormat("[SkyBackgroundMediator::OnStart] Setting up sky background for id={0}", house.currentSkyBackground);

		view.SetUp(house.currentSkyBackground);
	}
}
