/*
 * Shows the arrest celebration used in the wanted game. It has no character skeleton and no
 * automatic timeout. `Show` fades the content in, restarts the tweens, slides the prison pieces in
 * after 2 s and opens input. `HandleTouch` accepts one touch, then fades out and deactivates the
 * content before running the close callback once. `Hide` deactivates the content at once, without
 * a fade or a callback.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.EventSystems;

public class CelebrateGangsterCaughtControllerWantedGame : MonoBehaviour
{
	public FadeableCanvasGroup content;

	public List<DOTweenAnimation> showAnimations;

	public GameObject prisonBackground;
	public GameObject prisonForeground;

	private Action _closeAction;
	private bool _acceptingInput;

	public void Hide()
	{
		content.gameObject.SetActive(false);
	}
	
	public void Show(Action onClose)
	{
		Debug.Log("[CelebrateGangsterCaughtController] Show");

		_closeAction = onClose;

		content.SetAlpha(0f);
		content.gameObject.SetActive(true);

		content.FadeIn(() => { });

		foreach (var a in showAnimations)
		{
			a.DORestart();
		}

		// With `From()`, the background moves up into place from one `Screen.height` below and the
		// foreground moves down from one above. Each takes 0.5 s after a 2 s delay.
		prisonBackground.transform.DOMoveY(content.transform.position.y - Screen.height, 0.5f)
		                .From()
		                .SetEase(Ease.InCubic)
		                .SetDelay(2f);
        
		prisonForeground.transform.DOMoveY(content.transform.position.y + Screen.height, 0.5f)
		                .From()
		                .SetEase(Ease.InCubic)
		                .SetDelay(2f);

		AudioService.instance.PlayEffect(AudioId.UIMostWantedArrestPopup);

		_acceptingInput = true;
	}

	public void HandleTouch()
	{
		Debug.LogFormat("[CelebrateGangsterCaughtController] Close _acceptingInput={0}", _acceptingInput);
		if (!_acceptingInput)
		{
			return;
		}

		// Input is closed before the fade starts, so touches during the fade-out are ignored and
		// the callback cannot be queued twice.
		_acceptingInput = false;

		content.FadeOut(() =>
		{
			content.gameObject.SetActive(false);

			// The callback runs only after the fade completes and the content is inactive, then it
			// is cleared.
			if (_closeAction != null)
			{
				_closeAction();
				_closeAction = null;
			}
		});
	}
}
