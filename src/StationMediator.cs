/*
 * Runs the station scene. It turns the view's touches into scene switches, plays the music,
 * registers a back-button action, and after a random delay fires either a phone alert or a
 * break-out. Each scene-leaving action clears _acceptingInput, stores the switch in
 * uiState.continueAction and dispatches UI_TRANSITION_SHOW, so only the first action is taken.
 * SetUpMission fills the Mission model before a mission scene loads. OnDestroy removes the
 * handlers, stops the sound loops and coroutines, and drops the back-button action.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class StationMediator : EventMediator {
	protected const string BACK_BUTTON_ACTION_ID = "station";

	/// <summary>
	/// True from registration until a scene-leaving action or a break-out starts; after that, taps,
	/// the back button and a pending random event all do nothing.
	/// </summary>
	private bool _acceptingInput;

	[Inject]
	public virtual StationView stationView { get; set; }

	protected virtual StationView view {
		get {
			return stationView;
		}
	}

	[Inject]
	public Configuration configuration { get; set; }

	[Inject]
	public Mission mission { get; set; }

	[Inject]
	public UIState uiState { get; set; }

	[Inject]
	public AudioService audioService { get; set; }

	protected virtual string sceneToUnload {
		get {
			return "Station";
		}
	}

	protected virtual string patrolScene {
		get {
			return "Patrol";
		}
	}

	public override void OnRegister () {
		base.OnRegister();
		view.onCarTouched += HandleCarTouched;
		view.onWantedTouched += HandleWantedTouched;
		view.onExit += HandleOnExit;

		view.alertSubView.onRespondedToPhone += HandleRespondedToPhone;
		view.onOpenShop += HandleOpenShop;

		uiState.currentScene = "Station";
		dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);

		_acceptingInput = true;

		audioService.PlayMusic(AudioId.BackgroundMusicMain);
		uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, HandleOnExit);

		SetUpEvent();
	}

	protected virtual void OnDestroy () {
		view.onCarTouched -= HandleCarTouched;
		view.onWantedTouched -= HandleWantedTouched;
		view.onExit -= HandleOnExit;

		view.alertSubView.onRespondedToPhone -= HandleRespondedToPhone;
		view.onOpenShop -= HandleOpenShop;

		AudioService.instance.StopLoop(AudioId.StationAlert);
		AudioService.instance.StopLoop(AudioId.TelephoneRings);
		AudioService.instance.StopLoop(AudioId.TelephoneTalk);

		StopAllCoroutines();

		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
	}

	protected virtual void SetUpEvent() {
        // Example: with 2 gangsters caught, timeToBreakOut is drawn from 10 to 24 seconds; with
        // none it is float.MaxValue, so the alert's 10 to 20 seconds always wins and delay equals
        // timeToAlert.
        float timeToAlert = Random.Range(10.0f, 20.0f);
        float timeToBreakOut = mission.gangstersCaught.Count > 0 ? Random.Range(10.0f, 30.0f - mission.gangstersCaught.Count * 3.0f) : float.MaxValue;
        float delay = timeToAlert < timeToBreakOut ? timeToAlert : timeToBreakOut;

		StartCoroutine(RunEvent(delay, timeToBreakOut, timeToAlert));
	}

	protected virtual IEnumerator RunEvent (float delay, float timeToBreakOut, float timeToAlert) {
		yield return new WaitForSeconds(delay);
		// Waits, checking once a second, until no popup is open, then stops if the player has
		// already left or started the car.
		while (uiState.popupActive) {
			yield return new WaitForSeconds(1.0f);
		}

		if (!_acceptingInput) {
			yield break;
		}

		// A break-out happens when its time came first and gangsters are held, or whenever more
		// than 4 are held; it blocks input and empties the caught list before the sequence plays.
		if ((timeToBreakOut < timeToAlert && mission.gangstersCaught.Count > 0) || mission.gangstersCaught.Count > 4) {
			_acceptingInput = false;
			mission.gangstersCaught.Clear();

			view.breakOutSubView.Run(delegate {
				uiState.continueAction = delegate {
					SetUpMission();

					SceneManagementUtils.SwitchToSceneAndCleanUpAssets("ChaseOnFoot", sceneToUnload);
				};
				dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
			});
        } else {
			view.alertSubView.StartPhoneCall();
		}
	}

	protected virtual void HandleRespondedToPhone () {
		view.alertSubView.StartAlert();
	}

	private void HandleOnExit () {
		HandleUITransitionAndContinueWith(delegate {
			SceneManagementUtils.SwitchToSceneAndCleanUpAssets("04_Home", sceneToUnload);
		});
	}

	private void HandleOpenShop() {
		if (!_acceptingInput) {
			return;
		}
		// Opening the shop leaves _acceptingInput set, so the other station actions still respond
		// afterwards.
		dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new System.Collections.Generic.List<UIScreenId> { UIScreenId.Shop } );
	}
	
	private void HandleWantedTouched () {
		HandleUITransitionAndContinueWith(delegate {
			SceneManagementUtils.SwitchToSceneAndCleanUpAssets("Wanted", sceneToUnload);
		});
	}

	protected virtual void HandleCarTouched () {
		if (!_acceptingInput) {
			return;
		}

		_acceptingInput = false;

		audioService.PlayEffect(AudioId.TruckAccelerate);
		view.StartVehicle(MissionVehicleId.Car, delegate {
			uiState.continueAction = delegate {
				SetUpMission();
				SceneManagementUtils.SwitchToSceneAndCleanUpAssets(patrolScene, sceneToUnload);
			};
			dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
		});
	}

	/// <summary>
	/// Suggested sceneries are used in order and removed as they are used; only when none remain is
	/// one drawn from the configuration. A new gangster and car are drawn only when none is
	/// selected or shouldSpawnNewGangster is set.
	/// </summary>
	private void SetUpMission() {
		if (mission.suggestedSceneries.Count > 0) {
			mission.selectedScenery = mission.suggestedSceneries[0];
			mission.suggestedSceneries.RemoveAt(0);
		} else {
			mission.selectedScenery = configuration.mission.availableSceneries.GetNextRandom();
		}

		if (mission.selectedMissionGangster == CharacterId.None || mission.shouldSpawnNewGangster) { 
			mission.selectedMissionGangster = mission.availableGangsters.GetNextRandom();
			mission.selectedGangsterCar = mission.availableGangsterCars.GetNextRandom();
			mission.shouldSpawnNewGangster = false;
		}
	}

	private void HandleUITransitionAndContinueWith (System.Action callback) {
		if (_acceptingInput) {
			_acceptingInput = false;

			uiState.continueAction = callback;
			dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
		}
	}
}
