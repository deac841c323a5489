/*
 * Drives the parent area screen: it slides its content in and out horizontally by one screen width
 * and turns button presses into events. App icons, newsletter, team site and the social links
 * first go through the parent gate and raise their event only from its first callback. Rate us,
 * more apps, team and close raise their events directly. Icon touches are wired in Setup and
 * unwired on destroy.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using DranoZa;

/// <summary>
/// Parent area view.
/// </summary>
public class ParentAreaView : UIScreenView
{
	#region Constants

	private const float UI_TRANSITION_DURATION = .75f;

	#endregion

	#region Members

	public GameObject content;
	public FSGateView parentGate;
	public List<AppIconView> appIcons;
	public MoreAppsView moreAppsScreen;
	public TeamPageView treamScreen;
	public AppId appId;

	#endregion

	#region Events

	public event Action onClose = () => { };
	public event Action onShowRateUs = () => { };
	public event Action<AppId> onApp = (AppId a) => { };
	public event Action onMoreApps = () => { };
	public event Action onNewsletter = () => { };
	public event Action onTeam = () => { };
	public event Action onFacebook = () => { };
	public event Action onTwitter = () => { };
	public event Action onYoutube = () => { };
	public event Action onTeamSite = () => { };

	#endregion

	#region Main

	protected override void Start()
	{
		base.Start();
	}

	public void Setup()
	{
		// Sends every icon touch through OnApp, and so through the parent gate.
		foreach (AppIconView icon in this.appIcons) {
			icon.onTouch += OnApp;
		}
	}

	protected override void OnDestroy()
	{
		foreach (AppIconView icon in this.appIcons) {
			icon.onTouch -= OnApp;
		}
	}

	#endregion

	#region Override

	public override void Show()
	{
		this.content.SetActive(true);

		// From() makes the content start one screen width to the right and slide back to its
		// current place; the base Show runs only after the slide finishes.
		this.content.transform.
			DOMoveX(this.content.transform.position.x + Screen.width, UI_TRANSITION_DURATION).
			From().
			SetEase(Ease.OutBack).
			OnComplete(() =>
			{
				base.Show();
			});
	}

	public override void Hide()
	{
		// The position is saved so it can be restored after the slide-out, leaving the content in
		// place for the next Show.
		Vector3 pos = this.content.transform.position;

		this.content.transform.
			DOMoveX(this.content.transform.position.x + Screen.width, UI_TRANSITION_DURATION).
			SetEase(Ease.InBack).
			OnComplete(() =>
		    {
				base.Hide();

				this.content.transform.position = pos;
				this.content.gameObject.SetActive(false);
			});
	}

	#endregion

	#region Public

	public void Close()
	{
		this.onClose();
	}

	public void ShowRateUs()
	{
		this.onShowRateUs();
	}

	public void OnApp(AppId appId)
	{
		// Only the first callback forwards the app id; the other two callbacks do nothing.
		this.parentGate.Show(() =>
        {
            this.onApp(appId);
        }, () => { }, () => { });
	}

	public void OnMoreApps()
	{
		this.onMoreApps();
	}

	public void OnNewsletter()
	{
		this.parentGate.Show(() =>
		{
			this.onNewsletter();
		}, () => { }, () => { });
	}

	public void OnTeam()
	{
		this.onTeam();
	}

	public void OnTeamSite()
	{
		this.parentGate.Show(() =>
	    {
			this.onTeamSite();
		}, () => { }, () => { });
	}
		
	public void OnFacebook()
	{
		this.parentGate.Show(() => { this.onFacebook(); }, () => { }, () => { });
	}

	public void OnTwitter()
	{
		this.parentGate.Show(() => { this.onTwitter(); }, () => { }, () => { });
	}

	public void OnYoutube()
	{
		this.parentGate.Show(() => { this.onYoutube(); }, () => { }, () => { });
	}

	#endregion
}
