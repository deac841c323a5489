/*
 * Plays a patrol accident in two phases split by a tap. Run empties the police car and runs the
 * officer from its x to movementEndPosition, then shows the touch trigger after 1.5 seconds.
 * Continue hides it and plays a radio call, then drives the ambulance in with an alarm loop and
 * sends the paramedics out. It covers the scene with the action cloud and switches the loaded
 * accident to its "resolved" loop. Finally it brings the paramedics back, sets the officer
 * cheering and calls the stored callback.
 */
using UnityEngine;
using System.Collections;
using System;

using Spine.Unity;
using DG.Tweening;

public class PatrolAccidentAnimation : MissionAnimationBase
{
    private const float POLICE_OFFICER_RUN_DURATION = 4f;
    private const string MISSION_RESOLVED_ANIMATION_STATE = "resolved";
    private const float ACTION_CLOUD_DURATION = 4f;
    private const float PARAMEDICS_MOVE_DURATION = 2f;

    public PoliceCarController policeCarController;
    public SkeletonAnimation policeOfficerSkeletonAnimation;

    public Transform movementEndPosition;
    public Transform ambulancePosition;

    public SkeletonAnimation ambulanceAnimation;
    public ParamedicAnimationView paramedics;
    public ActionCloudAnimationView actionCloud;

    public AccidentLocationLoader locationLoader;

    public GameObject touchTrigger;

    private Action _onFinished;

    public override void SetUp()
    {
        // The loader is set up before the base hook; RunContinueAnimation later reads its
        // currentLocation.
        locationLoader.SetUp();

        base.SetUp();
    }

    /// <summary>
    /// Overridden empty, so nothing plays on arrival.
    /// </summary>
    public override void RunOnArrivedAtMissionLocation()
    {
    }

    public override void Run(Action onFinished)
    {
        StartCoroutine(RunAnimation(onFinished));
    }

    private IEnumerator RunAnimation(Action onFinished)
    {
        // Stored so RunContinueAnimation, started later from Continue, can signal completion.
        _onFinished = onFinished;

        policeCarController.spineController.skeletonAnimation.state.SetAnimation(0, "stand-empty", loop: true);

        var pos = policeOfficerSkeletonAnimation.transform.position;
        pos.x = policeCarController.spineController.gameObject.transform.position.x;

        policeOfficerSkeletonAnimation.transform.position = pos;

        MoveCharacter(policeOfficerSkeletonAnimation, movementEndPosition);

        // A fixed 1.5 seconds rather than the computed run duration, so the trigger can appear
        // before the officer stops.
        yield return new WaitForSeconds(1.5f);

        touchTrigger.SetActive(true);
    }

    public void Continue()
    {
        touchTrigger.SetActive(false);
        StartCoroutine(RunContinueAnimation());
    }
    private IEnumerator RunContinueAnimation()
    {

        policeOfficerSkeletonAnimation.state.SetAnimation(0, "radio-pull", loop: false);
        // The pull, talk and looping stand clips are queued in order, each starting when the
        // previous ends.
        policeOfficerSkeletonAnimation.state.AddAnimation(0, "radio-talk", loop: false, delay: 0);
        policeOfficerSkeletonAnimation.state.AddAnimation(0, "radio-stand", loop: true, delay: 0);

        // The radio sound waits for the "radio-pull" clip length, so it starts as talking begins.
        var duration = AnimationUtils.GetAnimationDuration(policeOfficerSkeletonAnimation.state, "radio-pull");
        this.ExecuteDelayed(duration, () =>
        {
            Singleton.Get<AudioService>().PlayEffect(AudioId.PoliceRadioCall);
        });

        //Drive ambulance after 3 secs
        yield return new WaitForSeconds(3);

        ambulanceAnimation.gameObject.SetActive(true);

        // The ambulance reuses the four-second officer constant, so its drive and the alarm wait
        // below have the same length.
        ambulanceAnimation.gameObject.transform
            .DOMove(ambulancePosition.position, POLICE_OFFICER_RUN_DURATION)
            .SetEase(Ease.OutQuad);

        ambulanceAnimation.state.SetAnimation(0, "drive-driver", loop: true);

        Singleton.Get<AudioService>().PlayLoop(AudioId.TruckAlarm);

        yield return new WaitForSeconds(POLICE_OFFICER_RUN_DURATION);

        Singleton.Get<AudioService>().StopLoop(AudioId.TruckAlarm);

        ambulanceAnimation.state.SetAnimation(0, "stand-driver", loop: true);

        paramedics.MoveOut();

        // A fixed two-second wait that doesn't depend on how long MoveOut's movement actually
        // takes.
        yield return new WaitForSeconds(PARAMEDICS_MOVE_DURATION);

        actionCloud.Show();

        Singleton.Get<AudioService>().PlayLoop(AudioId.ActionCloud);

        yield return new WaitForSeconds(ACTION_CLOUD_DURATION);

        Singleton.Get<AudioService>().StopLoop(AudioId.ActionCloud);

        // Both components are looked up among the current location's children each time, and the
        // first match of each is used.
        var accidentSkeletonAnimation = locationLoader.currentLocation.GetComponentInChildren<SkeletonAnimation>();
        var accidentAnimationWithSound = locationLoader.currentLocation.GetComponentInChildren<AnimationWithSound>();


        accidentSkeletonAnimation.state.SetAnimation(0, MISSION_RESOLVED_ANIMATION_STATE, loop: true);
        accidentAnimationWithSound.Stop();

        // Half a second passes with the resolved loop under the cloud before Hide starts its
        // one-second shrink.
        yield return new WaitForSeconds(0.5f);

        actionCloud.Hide();

        paramedics.MoveIn();

        yield return new WaitForSeconds(PARAMEDICS_MOVE_DURATION);

        policeOfficerSkeletonAnimation.state.SetAnimation(0, "cheer", loop: true);

        _onFinished();
    }

    private void MoveCharacter(SkeletonAnimation skeletonAnimation, Transform endPosition)
    {
        var startPosition = skeletonAnimation.transform.position;
        // Duration comes from the x distance with 8 and 0; it times both the move and the queued
        // "blink", and it is not returned.
        var duration = AnimationUtils.GetDuration(startPosition.x, endPosition.position.x, 8, 0);

        skeletonAnimation.gameObject.SetActive(true);

        skeletonAnimation.state.SetAnimation(0, "run", loop: true);
        skeletonAnimation.state.AddAnimation(0, "blink", loop: true, delay: duration);

        skeletonAnimation.gameObject.transform
            .DOMove(endPosition.position, duration)
            .SetEase(Ease.Linear);
    }
}
