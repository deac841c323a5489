/*
 * Drives the rate-us flow by reacting to RateUsView events. Liking leads to the rate popup and
 * disliking to the support popup. The yes answers pass parentGate's check through the view, open a
 * link, then fade the popup and hide the screen, while the no answers fade and hide directly. The
 * back button closes the screen while it is showing, and each answer handler returns early when
 * acceptingInput is false.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class RateUsMediator : UIScreenMediator
{
	/// <summary>
	/// Key under which Close is registered with uiState as the back-button action.
	/// </summary>
	private const string BACK_BUTTON_ACTION_ID = "RateUs";
	private const string SUPPORT_URL = "http://www.studio.example/help/";

	public override UIScreenView uiScreenView { get; set; }
	[Inject] public RateUsView rateUsView { get; set; }
	[Inject] public UIState uiState { get; set; }

	public override UIScreenId screenId { get { return UIScreenId.RateUs; } }

	protected override UIScreenView view { get { return rateUsView; } }

	public override void OnRegister()
	{
		rateUsView.onLikeYes += OnLikeYes;
		rateUsView.onLikeNo += OnLikeNo;
		rateUsView.onRateYes += OnRateYes;
		rateUsView.onRateNo += OnRateNo;
		rateUsView.onSupportYes += OnSupportYes;
		rateUsView.onSupportNo += OnSupportNo;
		rateUsView.onShow += OnShow;
		rateUsView.onHide += OnHide;

		base.OnRegister();
	}

	protected override void OnDestroy()
	{
		// Removed here too so the back-button action does not outlive this mediator.
		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
		rateUsView.onLikeYes -= OnLikeYes;
		rateUsView.onLikeNo -= OnLikeNo;
		rateUsView.onRateYes -= OnRateYes;
		rateUsView.onRateNo -= OnRateNo;
		rateUsView.onSupportYes -= OnSupportYes;
		rateUsView.onSupportNo -= OnSupportNo;
		rateUsView.onShow -= OnShow;
		rateUsView.onHide -= OnHide;

		base.OnDestroy();
	}

	private void OnShow()
	{
		uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, Close);
	}

	private void OnHide()
	{
		// Tells listeners that the RateUs screen is hiding before the back-button action is
		// dropped.
		dispatcher.Dispatch(EventId.UI_SCREENS_HIDE, new List<UIScreenId> { UIScreenId.RateUs });
		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
	}

	private void OnLikeYes()
	{
		if (!acceptingInput) { return; }
		rateUsView.ShowRatePopup();
	}

	private void OnLikeNo()
	{
		if (!acceptingInput) { return; }
		rateUsView.ShowSupportPopup();
	}

	private void OnRateYes()
	{
		if (!acceptingInput) { return; }
		rateUsView.IfSuccededAgeVerificationExecute(() =>
		{
			
			Application.OpenURL("market://details?id=" + Application.identifier);
			rateUsView.HideCurrentActive(() =>
			{
				Hide();
			});
		});
	}

	private void OnRateNo()
	{
		if (!acceptingInput) { return; }
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}

	private void OnSupportYes()
	{
		if (!acceptingInput) { return; }
		rateUsView.IfSuccededAgeVerificationExecute(() =>
		{
			Application.OpenURL(SUPPORT_URL);
			rateUsView.HideCurrentActive(() =>
			{
				Hide();
			});
		});
	}

	private void OnSupportNo()
	{
		if (!acceptingInput) { return; }
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}

	private void Close()
	{
		// The current popup fades out first; Hide runs only after that fade ends.
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}
}
