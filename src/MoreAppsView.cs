/*
 * Slides a panel of app icons in from the right edge of the screen and back out, routing each icon
 * touch through the parent gate before raising onApp. Setup must run first: it hides the panel,
 * records its resting position as the slide target and subscribes to every icon. Show raises
 * onShow before animating in. Hide raises onClose at once, while the slide-out is still running,
 * and deactivates the panel only when the slide ends.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using DG.Tweening;
using DranoZa;
public class MoreAppsView : View
{
	public List<AppIconView> appIcons;
	
	public FSGateView parentGate;

	private Vector3 targetPos;

	private Action<AppId> _onApp = (AppId id) => {};
	private Action _onAppOverview = () => {};
	private Action _onClose = () => {};
	private Action _onShow = () => {};

	public event Action<AppId> onApp
	{
		add { _onApp += value; }
		remove { _onApp -= value; }
	}

	public event Action onAppOverview
	{
		add { _onAppOverview += value; }
		remove { _onAppOverview -= value; }
	}

	public event Action onClose
	{
		add { _onClose += value; }
		remove { _onClose -= value; }
	}

	public event Action onShow
	{
		add { _onShow += value; }
		remove { _onShow -= value; }
	}

	public void Setup()
	{
		gameObject.SetActive(false);
		targetPos = gameObject.transform.position;
		foreach (AppIconView appIcon in appIcons)
		{
			appIcon.onTouch += OnApp;
		}
	}

	protected override void OnDestroy()
	{
		foreach (AppIconView appIcon in appIcons)
		{
			appIcon.onTouch -= OnApp;
		}
	}

	public void OnAppsOverview()
	{
		// Only the gate's first callback forwards the choice; the other two do nothing.
		parentGate.Show(() => { _onAppOverview(); }, () => {}, () => {});
	}

	public void OnApp(AppId appId)
	{
		Debug.Log("onApp: " + appId);
		parentGate.Show(() => { _onApp(appId); }, () => {}, () => {});
	}

	public void Show()
	{
		_onShow();
		gameObject.SetActive(true);
		transform.position = new Vector3(targetPos.x + Screen.width, targetPos.y, targetPos.z);
		transform.DOMoveX(targetPos.x, 0.5f);
	}

	public void Hide()
	{
		transform.DOMoveX(targetPos.x + Screen.width, 0.5f).OnComplete(() => {
			gameObject.SetActive(false);
		});
		_onClose();
	}
}
