/*
 * Presents the mission scene. It turns a chosen location into scenery, a drive, camera moves and a
 * mission, and reports each stage to the mediator through its events. SetLocation binds the
 * MissionLocation with the matching id to the current track. When the timer finishes, the spawners
 * end on that location's scenery. Arrival leads to StartMission, whose camera move is followed two
 * seconds later by the location's own mission. When that ends, the view raises either a continue
 * event carrying a scene id or onMissionFinished, and SwitchToScene swaps scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DorteTro.Shared.Extensions;
using System.Linq;
using DG.Tweening;

/// <summary>
/// View for the Mission Scene
/// </summary>
[RequireComponent(typeof(AspectRatioWidthScaler))]
public class MissionView : View
{
    /// <summary>
    /// Seconds for each camera move to a CameraNode.
    /// </summary>
    private const float CAMERA_ZOOM_OUT_DURATION = 1;
    public AudioId backgroundMusicId;

    public MissionLocationsController locations;
    public SceneryElementSpawner mainSpawner;
    public SceneryElementSpawner foregroundSpawner;
    public SceneryElement missionTrack;
    public Camera mainCamera;
    public MissionLocation selectedLocation;

    /// <summary>
    /// Each event starts with an empty handler, so raising it with no subscribers does not hit a
    /// null delegate.
    /// </summary>
    public event Action onStart = () => {};
    public event Action onTimerFinished = () => {};
    public event Action onLocationReached = () => {};
    public event Action onHomeButtonPressed = () => {};
    public virtual event Action onMissionFinished = () => {};
    public event Action<string> onContinueMissionWithScene = a => {};

    AspectRatioWidthScaler _cameraWidthScaler;
        
    protected override void Awake()
    {
        base.Awake();

        _cameraWidthScaler = GetComponent<AspectRatioWidthScaler>();
        _cameraWidthScaler.UpdateCameraSizeScaleFactor();
        // Scales the starting zoom by the aspect factor; MoveCamera scales node sizes by the same
        // factor so later zooms match.
        mainCamera.orthographicSize *= _cameraWidthScaler.cameraSizeScaleFactor;
    }

    protected override void Start()
    {
        base.Start();
        onStart();
    }

    public List<MissionLocationData> GetLocations()
    {
        return locations.locations.Select(arg => arg.ToData()).ToList<MissionLocationData>();
    }

    public void SetLocation(MissionLocationData locationData)
    {
        var locationsFound = locations.locations.FindAll(obj => obj.id == locationData.id);

        // Needs exactly one match; a missing id or duplicate ids log an error and leave
        // selectedLocation as it was.
        if(locationsFound.Count != 1)
        {
            Debug.LogErrorFormat("[MissionView::FinishSpawningWithLocation] Failed to find location with id={0}", locationData.id);
            return;
        }

        selectedLocation = locationsFound[0];

        // missionTrack stays null until SceneryConnector hands one over. SceneryConnector also
        // sets the track on a location that is already selected, so either order ends with the
        // track set.
        if(missionTrack != null)
        {
            selectedLocation.SetTrackElement(missionTrack);
        }
        
        // Subscribed before SetUp; OnLocationReached removes the handler so arrival is handled
        // once.
        selectedLocation.onLocationReached +=  OnLocationReached;

        selectedLocation.SetUp();
    }

    public void FinishSpawningWithSelectedLocation()
    {
        // SceneryConnector may have replaced both spawners, so these are the ones the current
        // scenery supplied.
        mainSpawner.FinishWith(selectedLocation.scenery);
        foregroundSpawner.Finish();
    }

    public void StartDrive()
    {
        selectedLocation.StartDrive();
    }

    public void StartTimer(float duration)
    {
        // Started by name so that ClearTimer can stop it with StopCoroutine("Timer").
        StartCoroutine("Timer", duration);
    }

    public void ClearTimer()
    {
        StopCoroutine("Timer");
    }

    IEnumerator Timer(float duration)
    {
        // WaitForSeconds counts scaled time, so a lowered Time.timeScale stretches the timer.
        yield return new WaitForSeconds(duration);

        onTimerFinished();
    }

    void OnLocationReached()
    {
        Debug.Log("[MissionView::OnLocationReached] Target location reached");
        selectedLocation.onLocationReached -= OnLocationReached;
        // The mediator hears of arrival before the location's own OnArrivedAtMissionLocation runs.
        onLocationReached();
        selectedLocation.OnArrivedAtMissionLocation();
    }

    public void StartMission(float missionDuration)
    {
        mainCamera.GetComponent<ObjectFollower>().x = false;
        MoveCamera(selectedLocation.cameraNode, CAMERA_ZOOM_OUT_DURATION);

        // The two-second delay outlasts the one-second camera move; the finish handler is attached
        // just before the location's mission starts.
        this.ExecuteDelayed(2f, () =>
        {
            selectedLocation.onMissionFinished += OnMissionFinished;
            selectedLocation.StartMission(missionDuration);            
        });
    }

    private void MoveCamera(CameraNode node, float duration)
    {
        mainCamera.DOOrthoSize(node.cameraSize * _cameraWidthScaler.cameraSizeScaleFactor, duration)
            .SetEase(Ease.Linear);

        mainCamera.transform
            .DOMoveX(node.x, duration)
            .SetEase(Ease.Linear);

        mainCamera.transform
            .DOMoveY(node.y, duration)
            .SetEase(Ease.Linear);
    }

    void OnMissionFinished()
    {
        selectedLocation.onMissionFinished -= OnMissionFinished;

        MoveCamera(selectedLocation.celebrationCameraNode, CAMERA_ZOOM_OUT_DURATION);

        // Only one of the two events is raised, so the mediator grants loot and saves only when
        // the location does not continue into another scene.
        if(selectedLocation.continueMission)
        {
            onContinueMissionWithScene(selectedLocation.continueMissionSceneId);
        }
        else
        {
            onMissionFinished();
        }
        
    }

    public void OnHome()
    {
        onHomeButtonPressed();
    }

    public void SwitchToScene(string sceneId)
    {
        // The next scene loads additively while this one unloads, and unused assets are released
        // only once the unload completes.
        SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Additive);
        var asyncUnloadScene = SceneManager.UnloadSceneAsync(gameObject.scene.name);
        asyncUnloadScene.completed += (AsyncOperation obj) =>
        {
            Resources.UnloadUnusedAssets();
        };
    }
}
