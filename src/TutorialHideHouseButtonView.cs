/*
 * Toggles the active state of the house button object.
 */
using UnityEngine;

public class TutorialHideHouseButtonView : strange.extensions.mediation.impl.View
{
    public GameObject houseButton;

    public void SetHouseButtonVisible(bool isVisible)
    {
        houseButton.SetActive(isVisible);
    }
}
