using System;
using UnityEngine;

/// <summary>
/// Checks the device back key (Escape) each frame for BackButtonService.
/// </summary>
public class BackButtonServiceComponent : MonoBehaviour
{
    public Action onBackButtonPressed;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            onBackButtonPressed();
        }
    }
}
