/*
 * Turns the zoom-out tutorial hint on or off.
 */
using UnityEngine;

public class TutorialZoomOutButtonView : strange.extensions.mediation.impl.View
{
    public GameObject hintContainer;

    public void SetTutorialActive(bool setActive)
    {
        hintContainer.SetActive(setActive);
    }
}
