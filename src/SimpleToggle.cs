/*
 * Shows either the on container or the off container, and forwards button clicks to onClicked
 * listeners.
 */
using System;
using UnityEngine;

public class SimpleToggle : MonoBehaviour
{
    public GameObject onContainer;
    public GameObject offContainer;
    
    public void Set(bool active)
    {
        onContainer.SetActive(active);
        offContainer.SetActive(!active);
    }

    public event Action onClicked;
    
    public void OnClick()
    {
        // The event is raised without a null check, so at least one listener must be attached.
        onClicked();
    }
}
