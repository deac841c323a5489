using System;
using UnityEngine;

/// <summary>
/// Raises onBackButtonPressed when the device back key goes down; a component of its own checks
/// the key every frame.
/// </summary>
public class BackButtonService
{
    public event Action onBackButtonPressed;

    public BackButtonService()
    {
        var go = new GameObject();
        go.name = "Back Button Service";
        go.AddComponent<BackButtonServiceComponent>().onBackButtonPressed = () => onBackButtonPressed?.Invoke();
    }
}
