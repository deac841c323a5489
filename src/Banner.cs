/*
 * Shows and hides the banner object by tweening it vertically with DOTween over a fixed transition
 * time.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// Banner.
/// </summary>
public class Banner : MonoBehaviour
{
    #region Constants

    private const float UI_TRANSITION_DURATION = .75f;
   

    #endregion

    #region Members

    public bool checkForIAP;

    #endregion

    #region Public

    public void Show(bool alreadyActive)
    {
        this.gameObject.SetActive(true);

		// When not already active, the banner slides in from 300 units above its resting spot,
		// after a delay equal to the transition duration.
		if (!alreadyActive) {
			this.gameObject.transform.
				  DOMoveY(this.gameObject.transform.position.y + 300, UI_TRANSITION_DURATION).
				  From().SetDelay(UI_TRANSITION_DURATION).SetEase(Ease.OutBack);
		}
    }

    public void Hide()
    {
        // Moves up 300 units and deactivates only when the tween completes, so the banner stays
        // visible while sliding out.
        this.gameObject.transform.
            DOMoveY(this.gameObject.transform.position.y + 300, UI_TRANSITION_DURATION).
            SetEase(Ease.OutBack).
            OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
    }

    #endregion
}
