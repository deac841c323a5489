/*
 * Runs the on-foot chase screen. On register it adds a back-button action and listens for the
 * chase end. It picks the gangster, defaulting to Guy, starts a chase of 15 to 25 seconds and
 * plays action music. When the view signals the end, input stops, the gangster is recorded as
 * recent, and loot is added and saved at once. The screen exits only after the capture animation,
 * a UI transition and the stored continue action have run.
 */
using System;

public class ChaseOnFootMediator : SOLLENEXBaseMediator {

	private const string BACK_BUTTON_ACTION_ID = "ChaseOnFoot";

	[Inject]
	public ChaseOnFootView chaseOnFootView { get; set; }

	public override SOLLENEXBaseView sollenexBaseView { get; set; }
	protected override SOLLENEXBaseView view {
		get { return this.chaseOnFootView; }
	}
		
	[Inject]
	public Mission mission { get; set; }

	[Inject]
	public UserState userState { get; set; }

	public override void OnRegister() {
		base.OnRegister();

		// Registered under a fixed id so OnDestroy can remove exactly this action.
		uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, view.Exit);
		
		chaseOnFootView.onChaseShouldFinish += OnChaseShouldFinish;

		if (mission.selectedMissionGangster == CharacterId.None) mission.selectedMissionGangster = CharacterId.Guy;
		chaseOnFootView.SetUp(new GangsterData{ characterId = mission.selectedMissionGangster });

		chaseOnFootView.StartChase(UnityEngine.Random.Range(15f, 25f));

		audioService.PlayMusic(AudioId.BackgroundMusicAction);

	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
		chaseOnFootView.onChaseShouldFinish -= OnChaseShouldFinish;
	}

	private void OnChaseShouldFinish() {
		// Input is switched off before the capture animation begins.
		_acceptingInput = false;
		mission.AddRecentGangster(mission.selectedMissionGangster);
		chaseOnFootView.FinishChase(() => {
			//When FinishChase is done we go back to missions
			uiState.continueAction = () => {
				audioService.StopAllLoops();

				audioService.StopMusic();

				view.Exit();
			};
			// The continue action is only stored here; the transition event runs it later.
			dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
		});
		// Runs at once, before the delayed capture callback, so loot is saved even if the screen
		// closes early.
		userState.AddLoot(mission.selectedMissionGangster.GetLootTypeId());
		dispatcher.Dispatch(EventId.SAVE_USER_STATE);
	}

}
