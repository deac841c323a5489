/*
 * Invokes the action returned by UIState's PopBackButtonAction.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class BackButtonPressed : EventCommand {
    [Inject]
    public UIState uiState { get; set; }

    public override void Execute()
    {
        Debug.Log("[BackButtonPressed] Invoking back button action");
        uiState.PopBackButtonAction().Invoke();
    }
}
