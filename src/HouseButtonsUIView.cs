/*
 * Shows or hides the home and zoom-out buttons by fading their canvas groups.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class HouseButtonsUIView : View
{
    public FadeableCanvasGroup homeButton;
    public FadeableCanvasGroup zoomOutButton;

    public void SetHomeButtonVisible(bool isVisible)
    {
        SetVisible(homeButton, isVisible);
    }

    public void SetZoomOutButtonVisible(bool isVisible)
    {
        SetVisible(zoomOutButton, isVisible);
    }

    private void SetVisible(FadeableCanvasGroup canvas, bool isVisible)
    {
        // The object is activated before fading in so the fade is visible. It is deactivated only
        // in the fade-out callback, so the button disappears after it has faded.
        if (isVisible)
        {
            canvas.gameObject.SetActive(true);
            canvas.FadeIn(() => { });
        }
        else
        {
            canvas.FadeOut(() =>
            {
                canvas.gameObject.SetActive(false);
            });
        }
    }
}
