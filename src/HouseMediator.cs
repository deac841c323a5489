/*
 * Mediator for the house scene. On register it starts the alert timer with a random timeout,
 * resets the house, advances the sky background, starts music and wires view events. The house
 * state runs HiddenObject → alert (deferred while a popup is open) → AlertAccepted → vehicle
 * touched → ReadyForMissionLaunch → TransitionToMission, after which the mission scene loads.
 * _acceptingInput lets only the first of the home or mission transitions go through.
 */
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class HouseMediator : EventMediator
{
    protected const string BACK_BUTTON_ACTION_ID = "house";

    [Inject]
    public virtual HouseView houseView { get; set; }

    protected virtual HouseView view { get { return this.houseView;} }

    [Inject]
    public House house { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public Localization localization { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    protected bool _acceptingInput;

    /// <summary>
    /// Both lists are cycled in order by index, wrapping at the end.
    /// </summary>
    private readonly List<AudioId> _backgroundMusic = new List<AudioId>(){AudioId.BackgroundMusicMain, AudioId.MusicHouse02, AudioId.MusicHouse03};
    private readonly List<SkyBackgroundId> _skyBackgrounds = new List<SkyBackgroundId>(){SkyBackgroundId.Blue, SkyBackgroundId.Yellow, SkyBackgroundId.Pink};

    public override void OnRegister()
    {
        base.OnRegister();
        uiState.currentScene = "Station";

        dispatcher.AddListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);
        dispatcher.AddListener(EventId.ALERT_START_ALERT, OnAlertStarted);

        view.onStart += OnStart;
        view.onVehicleTouched += OnVehicleTouched;
        view.onAlertTimerFinished += OnAlertTimerFinished;
        view.onReadyToLoadMission += OnReadyToLoadMission;
        view.onSwitchBackgroundMusic += OnSwitchBackgroundMusic;

        view.onHomeButtonPressed += OnHome;

        Init();

        // The back button shares OnHome, including its _acceptingInput guard.
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, OnHome);
    }

    protected virtual void OnDestroy()
    {
        view.ClearAlertTimer();

        dispatcher.RemoveListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);
        dispatcher.RemoveListener(EventId.ALERT_START_ALERT, OnAlertStarted);
        // This also covers an alert deferred behind a popup that never changed status.
        dispatcher.RemoveListener(EventId.UI_POPUP_STATUS_CHANGED, StartAlertAfterPopupClosed);

        view.onStart -= OnStart;
        view.onVehicleTouched -= OnVehicleTouched;
        view.onAlertTimerFinished -= OnAlertTimerFinished;
        view.onReadyToLoadMission -= OnReadyToLoadMission;
        view.onSwitchBackgroundMusic -= OnSwitchBackgroundMusic;

        view.onHomeButtonPressed -= OnHome;

        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
    }

    protected virtual void Init()
    {
        // Pick a random alert time between the configured boundaries
        float timeoutSeconds = Random.Range(configuration.hiddenObject.timeoutMin, configuration.hiddenObject.timeoutMax);
        Debug.LogFormat("[HouseMediator::OnRegister] Setting hidden object game timeout to {0}s", timeoutSeconds);
        view.StartAlertTimer(timeoutSeconds);

        // Update the house state and see what to do from there on
        house.Reset();
        // The house is reset before the update is dispatched, so listeners read the reset state.
        dispatcher.Dispatch(EventId.HOUSE_STATE_UPDATED);

        UpdateSkyBackground();
        audioService.PlayMusic(house.currentBackgroundMusic);

        _acceptingInput = true;
    }

    protected virtual void OnStart()
    {
        view.Setup(new CharacterSkinData() { uniform = localization.uniformId, region = localization.regionId });

        dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);
    }

    protected void UpdateSkyBackground()
    {
        // IndexOf returns -1 for a value not in the list, which becomes index 0 (Blue). Pink (2)
        // becomes 3, which wraps to 0.
        int index = _skyBackgrounds.IndexOf(house.currentSkyBackground);
        index++;

        index = (index < _skyBackgrounds.Count ? index : 0);

        house.currentSkyBackground = _skyBackgrounds[index];
    }

    private void OnAlertTimerFinished()
    {
        // The timer is ignored unless the hidden-object game is running.
        if (house.state != House.State.HiddenObject)
        {
            return;
        }

        Debug.Log("[HouseMediator::OnAlertTimerFinished] Triggering alert");
        if (uiState.popupActive)
        {
            // The alert is deferred to the next popup status change, where the listener removes
            // itself and starts the alert.
            dispatcher.AddListener(EventId.UI_POPUP_STATUS_CHANGED, StartAlertAfterPopupClosed);
        }
        else
        {
            StartAlert();
        }
    }

    private void StartAlert()
    {
        dispatcher.Dispatch(EventId.ALERT_START_ALERT);
    }

    /// <summary>
    /// The raised alert stops the search and takes the camera to the alert; a vehicle touched
    /// from then on answers it and launches the mission.
    /// </summary>
    private void OnAlertStarted()
    {
        house.state = House.State.AlertAccepted;
        // The update lets HiddenObjectMediator stop its search.
        dispatcher.Dispatch(EventId.HOUSE_STATE_UPDATED);
    }

    private void OnVehicleTouched(MissionVehicleId vehicle)
    {
        // Vehicle touches only count after an alert. The vehicle is stored before the state
        // changes, so the launch handler can read it.
        if (house.state == House.State.AlertAccepted)
        {
            mission.selectedVehicle = vehicle;
            house.state = House.State.ReadyForMissionLaunch;
            dispatcher.Dispatch(EventId.HOUSE_STATE_UPDATED);
        }
    }

    private void StartAlertAfterPopupClosed()
    {
        dispatcher.RemoveListener(EventId.UI_POPUP_STATUS_CHANGED, StartAlertAfterPopupClosed);
        StartAlert();
    }

    protected virtual void OnHouseStateUpdated(IEvent payload)
    {
        if (house.state == House.State.ReadyForMissionLaunch)
        {
            Debug.Log("[HouseMediator::OnHouseStateUpdated] Launching mission vehicle");
            dispatcher.Dispatch(EventId.MISSION_SELECT_SCENE);

            // Moving to TransitionToMission keeps later state updates from launching again.
            house.state = House.State.TransitionToMission;
            audioService.PlayMusic(AudioId.MusicMission01);

            view.StartVehicle(mission.selectedVehicle);
        }
    }

    protected virtual void OnReadyToLoadMission()
    {
        // Clearing the flag first blocks a second scene load from home or another trigger.
        if (_acceptingInput)
        {
            _acceptingInput = false;
            UITransitionAndLoadScene(mission.selectedScene.name);
        }
    }

    private void UITransitionAndLoadScene(string sceneName)
    {
        // The scene load is stored on uiState as continueAction, and the transition is then shown.
        uiState.continueAction = () => {
            Singleton.Get<AudioService>().StopAllLoops();
            view.LoadScene(sceneName);
        };

        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }

    private void OnSwitchBackgroundMusic()
    {
        int index = _backgroundMusic.IndexOf(house.currentBackgroundMusic);
        index++;

        // For example, MusicHouse03 (index 2) becomes 3, which wraps to BackgroundMusicMain.
        index = (index < _backgroundMusic.Count ? index : 0);

        house.currentBackgroundMusic = _backgroundMusic[index];

        audioService.PlayMusic(house.currentBackgroundMusic);
        audioService.PlayEffect(AudioId.ChangeRadioStation);

        Debug.LogFormat("[HouseMediator::OnSwitchBackgroundMusic] Switching background music to {0}", house.currentBackgroundMusic);
    }

    private void OnShowIAPPopUp()
    {
    }


    private void OnHome()
    {
        if (_acceptingInput)
        {
            audioService.PlayEffect(AudioId.UIButtonClickedStandard);
            _acceptingInput = false;
            UITransitionAndLoadScene("04_Home");
        }
    }
}
