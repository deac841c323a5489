/*
 * Fades a content panel and three popups (like, rate, support) in and out, tracking the visible
 * popup in currentActive. Switching popups fades the current one out before the next fades in.
 * Each button handler only raises its event for the mediator to act on.
 */
using UnityEngine;
using System;
using DranoZa;

public class RateUsView : UIScreenView {
	public event Action onLikeYes    = delegate {};
	public event Action onLikeNo     = delegate {};
	public event Action onRateYes    = delegate {};
	public event Action onRateNo     = delegate {};
	public event Action onSupportYes = delegate {};
	public event Action onSupportNo  = delegate {};
	public event Action onShow       = delegate {};
	public event Action onHide       = delegate {};

	public FadeableCanvasGroup content;
	public FadeableCanvasGroup likeUsPopup;
	public FadeableCanvasGroup rateUsPopup;
	public FadeableCanvasGroup supportPopup;
	public FSGateView parentGate;


	/// <summary>
	/// Null when no popup is showing.
	/// </summary>
	private FadeableCanvasGroup currentActive;

	/// <summary>
	/// onShow fires before any fade, and base.Show runs only after the content and the like popup
	/// have both faded in.
	/// </summary>
	public override void Show () {
		onShow();
		ShowPopup(content, () =>
		{
			currentActive = likeUsPopup;
			ShowPopup(likeUsPopup, () =>
			{
				base.Show();
			});
		});
	}

	public override void Hide()
	{
		onHide();
		HidePopup(content, () =>
		{
			base.Hide();
		});
	}

	public void ShowLikePopup()
	{
		HideCurrentActive(() =>
		{
			currentActive = likeUsPopup;
			ShowPopup(likeUsPopup, () => {});
		});
	}

	public void ShowRatePopup()
	{
		HideCurrentActive(() =>
		{
			currentActive = rateUsPopup;
			ShowPopup(rateUsPopup, () => {});
		});
	}

	public void ShowSupportPopup()
	{
		HideCurrentActive(() =>
		{
			currentActive = supportPopup;
			ShowPopup(supportPopup, () => {});
		});
	}

	public void HideCurrentActive(Action onContinue)
	{
		if (currentActive != null)
		{
			HidePopup(currentActive, onContinue);
			// Cleared as soon as the fade starts, so a second call during the fade skips straight
			// to its continuation.
			currentActive = null;
		}
		else
		{
			onContinue();
		}
	}

	private void ShowPopup(FadeableCanvasGroup popup, Action onFinished)
	{
		// Alpha is zeroed before activation so the fade starts from transparent.
		popup.SetAlpha(0);
		popup.gameObject.SetActive(true);
		popup.FadeIn(onFinished);
	}

	private void HidePopup(FadeableCanvasGroup popup, Action onFinished)
	{
		popup.SetAlpha(1);
		popup.FadeOut(() =>
		{
			// Deactivated only once the fade ends, and then the caller continues.
			popup.gameObject.SetActive(false);
			onFinished();
		});
	}

	public void IfSuccededAgeVerificationExecute(Action onSuccess)
	{
		// Only the first of parentGate's three callbacks runs onSuccess; the other two do nothing,
		// so the popup stays open.
		parentGate.Show(() =>
		{
			onSuccess();
		},
		() => { },
		() => { });
	}

	public void OnLikeYes() {
		onLikeYes();
	}

	public void OnLikeNo() {
		onLikeNo();
	}

	public void OnRateYes() {
		onRateYes();
	}

	public void OnRateNo() {
		onRateNo();
	}

	public void OnSupportYes() {
		onSupportYes();
	}

	public void OnSupportNo() {
		onSupportNo();
	}
}
