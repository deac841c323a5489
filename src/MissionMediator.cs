/*
 * Drives one mission run between MissionView and the shared game state. OnRegister subscribes to
 * the view, picks a location, starts a random travel timer and registers a back-button action. The
 * view then reports start, timer end, arrival and finish, and the mediator answers each with the
 * next view call. Finishing grants loot and saves the user state, while the home button or a
 * continue scene leaves through SwitchToScene. OnDestroy undoes the subscriptions, the back-button
 * action and the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using DorteTro.Shared.Extensions;
using System.Linq;

public class MissionMediator : EventMediator
{
    [Inject]
    public MissionView view { get; set; }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    [Inject]
    public UserState userState { get; set; }

    /// <summary>
    /// Key for the back-button action registered in OnRegister; SwitchToScene and OnDestroy remove
    /// the action with the same key.
    /// </summary>
    string _backButtonId;
    /// <summary>
    /// Set by SelectLocation and left null when the view has no locations; OnMissionFinished reads
    /// it to decide the loot.
    /// </summary>
    MissionLocationData _selectedLocation;

    public override void OnRegister()
    {
        base.OnRegister();

        view.onStart += OnStart;
        view.onTimerFinished += OnTimerFinished;
        view.onLocationReached += OnLocationReached;
        view.onMissionFinished += OnMissionFinished;
        view.onHomeButtonPressed += OnHomeButtonPressed;
        view.onContinueMissionWithScene += HandleContinueMissionWithScene;

        SelectLocation();
        InitializeTimer();

        if(view.backgroundMusicId != AudioId.None)
        {
            audioService.PlayMusic(view.backgroundMusicId);
        }

        // Time.frameCount makes the key differ between mission instances registered on different
        // frames.
        _backButtonId = "mission_" + Time.frameCount;
        uiState.AddBackButtonAction(_backButtonId, OnHomeButtonPressed);
    }

    void OnDestroy()
    {
        uiState.RemoveBackButtonAction(_backButtonId);
        view.ClearTimer();

        view.onStart -= OnStart;
        view.onTimerFinished -= OnTimerFinished;
        view.onLocationReached -= OnLocationReached;
        view.onMissionFinished -= OnMissionFinished;
        view.onHomeButtonPressed -= OnHomeButtonPressed;
        view.onContinueMissionWithScene -= HandleContinueMissionWithScene;

        audioService.StopAllLoops();
    }

    void SelectLocation()
    {
        var allLocations = view.GetLocations();
        var recentIds = mission.recentLocationIds;
        // Skips locations whose ids are in mission.recentLocationIds; with locations A, B and C
        // and recent ids A and B, only C remains.
        var availableLocations = allLocations.FindAll(obj => !recentIds.Contains(obj.id));

        // When every location was used recently, only this view's entries are removed from
        // mission.recentLocations, so entries from other location sets stay, and the full list
        // becomes available again.
        if(availableLocations.Count == 0)
        {
            var ids = allLocations.Select(obj => obj.id);
            var locationsToForget = mission.recentLocations.FindAll(obj => ids.Contains(obj.id));
            foreach(var location in locationsToForget)
            {
                mission.recentLocations.Remove(location);
            }
            availableLocations = allLocations;
        }

        availableLocations.Shuffle();

        // Reached only when the view has no locations at all; _selectedLocation is then left unset
        // and nothing is passed to the view.
        if(availableLocations.Count == 0)
        {
            Debug.LogError("[MissionMediator::SelectLocation] Failed to select location. Available locations count is zero.");
            return;
        }

        _selectedLocation = availableLocations[0];
        mission.recentLocations.Add(_selectedLocation);
        view.SetLocation(_selectedLocation);

        Debug.LogFormat("[MissionMediator::SelectLocation] Selected location id={0}", _selectedLocation.id);
    }

    void OnStart()
    {
        view.StartDrive();
        dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);
    }

    void InitializeTimer()
    {
        // Travel time before the mission location is spawned, drawn from the configured range;
        // with min 10 and max 20 it lands between 10 and 20.
        var duration = UnityEngine.Random.Range(configuration.mission.missionTravelTimeoutMin, configuration.mission.missionTravelTimeoutMax);
        Debug.LogFormat("[MissionMediator::InitializeTimer] Starting timer with duration={0}", duration);
        view.StartTimer(duration);
    }

    void OnLocationReached()
    {
        view.StartMission(0f);
    }

    void OnTimerFinished()
    {
        Debug.Log("[MissionMediator::OnTimerFinished] Spawning mission location");
        view.FinishSpawningWithSelectedLocation();
    }

    void OnMissionFinished()
    {
        Debug.Log("[MissionMediator::OnMissionFinished] Mission finished");
        // MISSION_FINISHED goes out before any loot is added, and SAVE_USER_STATE goes out last so
        // the saved state holds the loot granted here.
        dispatcher.Dispatch(EventId.MISSION_FINISHED);

        // One finish can grant both the gangster's loot and the location's extraLoot.
        if(_selectedLocation.capturesGangster)
        {
            mission.AddRecentGangster(mission.selectedMissionGangster);
            userState.AddLoot(mission.selectedMissionGangster.GetLootTypeId());
        }

        if(_selectedLocation.extraLoot != LootTypeId.None)
        {
            userState.AddLoot(_selectedLocation.extraLoot);
        }

        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
    }

    void OnHomeButtonPressed()
    {
        Debug.Log("[MissionMediator::OnHomeButtonPressed] OnHomeButtonPressed");
        audioService.PlayEffect(AudioId.UIButtonClickedStandard);
        // After unsubscribing, a second press of the view's home button does nothing;
        // SwitchToScene removes the back-button route.
        view.onHomeButtonPressed -= OnHomeButtonPressed;
        SwitchToScene("Station");
    }

    void HandleContinueMissionWithScene(string continueMissionSceneId)
    {
        SwitchToScene(continueMissionSceneId);
    }

    void SwitchToScene(string sceneId)
    {
        // Removed now so the back button cannot start another switch.
        uiState.RemoveBackButtonAction(_backButtonId);
        // The switch is deferred: it is stored as uiState.continueAction, and only the
        // UI_TRANSITION_SHOW dispatch happens here. Audio stops before the view changes scene.
        uiState.continueAction = () =>
        {
            audioService.StopAllLoops();
            audioService.StopMusic();
            view.SwitchToScene(sceneId);
        };
        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }
}
