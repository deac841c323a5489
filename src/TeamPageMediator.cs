/*
 * Registers a back-button action that hides the team page while it is shown, and removes that
 * action when the page closes, using one fixed action id.
 */
using UnityEngine;
using strange.extensions.mediation.impl;


public class TeamPageMediator : Mediator {

	private const string BACK_BUTTON_ACTION_ID_TEAM = "team";

	[Inject]
	public TeamPageView view { get; set; }

	[Inject]
	public UIState uiState { get; set; }
		
	public override void OnRegister()
	{
		base.OnRegister();

		this.view.onClose += OnClose;
		this.view.onShow += OnShow;

		this.view.Setup();
	}

	private void OnDestroy()
	{
		this.view.onClose -= OnClose;
		this.view.onShow -= OnShow;
	}

	private void OnShow()
	{
		// The back button calls view.Hide, which in turn raises onClose.
		this.uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID_TEAM, this.view.Hide);
	}

	private void OnClose()
	{
		this.uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID_TEAM);
	}
}
