/*
 * Tutorial version of the house mediator that scripts the first visit. `Init` fixes the mission
 * scene, resets the house into a non-interactive state and plays the intro camera pan. When the
 * pan ends, it switches to the hidden-object state, zooms in and enables input. An alert-start
 * event shows the alert hint, which is hidden again when the house state becomes
 * `ReadyForMissionLaunch`. Before the base class loads a mission, the "tuts0f" marker is stored
 * and a save is requested.
 */
using DG.Tweening;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TutorialHouseMediator : HouseMediator
{
    private const string MISSION_SCENE_ID = "ambulance_default";
    private const float ALERT_HINT_IDLE_DURATION = 3f;
    
    private State _state;
    private float _alertIdleDuration;

    public override HouseView houseView { get; set; }

    [Inject]
    public virtual TutorialHouseView tutorialHouseView { get; set; }

    [Inject] 
    public UserState userState { get; set; }
    
    /// <summary>
    /// Points the base class at the injected tutorial view, so inherited logic drives the same
    /// object as the tutorial-specific calls.
    /// </summary>
    protected override HouseView view => tutorialHouseView;

    private readonly System.Collections.Generic.List<string> _staffCollectedIds = new System.Collections.Generic.List<string>();

    public override void OnRegister()
    {
        base.OnRegister();

        // Removes the back-button action under the inherited id after the base registration.
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        
        dispatcher.AddListener(EventId.ALERT_START_ALERT, OnAlertStarted);
    }

    protected override void OnDestroy()
    {
        dispatcher.RemoveListener(EventId.ALERT_START_ALERT, OnAlertStarted);
        
        base.OnDestroy();
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Effects are switched off around the call, so any effect played while the containers open
        // is silent. Effects are switched back on afterwards.
        audioService.effectsActive = false;
        tutorialHouseView.OpenHiddenObjectContainers();
        audioService.effectsActive = true;
    }

    private void OnAlertStarted(IEvent payload)
    {
        tutorialHouseView.SetAlertHintActive(true);
    }

    protected override void OnHouseStateUpdated(IEvent payload)
    {
        // Hide mission hint when going back to house for selecting mission
        if (house.state == House.State.ReadyForMissionLaunch)
        {
            tutorialHouseView.SetAlertHintActive(false);    
        }
        
        // The hint is hidden before the base handler runs.
        base.OnHouseStateUpdated(payload);
    }

    protected override void Init()
    {
        // The tutorial always uses the "ambulance_default" scene and records it as recently used,
        // whatever mission was selected before.
        mission.selectedScene = configuration.mission.idMissionSceneMap[MISSION_SCENE_ID];
        mission.recentSceneIds.Add(mission.selectedScene.id);
        
        house.Reset();
        // The house stays non-interactive for the whole intro pan. `_acceptingInput` is only set
        // once the pan's callback moves the house to `HiddenObject`.
        house.state = House.State.TutorialNonInteractive;
        dispatcher.Dispatch(EventId.HOUSE_STATE_UPDATED);
        house.currentSkyBackground = SkyBackgroundId.Blue;
        audioService.PlayMusic(house.currentBackgroundMusic);

        tutorialHouseView.SetUpCameraNodeConnections();
        tutorialHouseView.RunIntroCameraPan(() =>
        {
            house.state = House.State.HiddenObject;
            dispatcher.Dispatch(EventId.HOUSE_STATE_UPDATED);
            dispatcher.Dispatch(EventId.HOUSE_ZOOM_IN);

            _acceptingInput = true;
        });
    }

    protected override void OnReadyToLoadMission()
    {
        userState.AddProgressMarker("tuts0f");
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
        
        base.OnReadyToLoadMission();
    }

    private enum State
    {
        None,
        RunningAlertHint,
        ShowingAlertHint
    }
}
