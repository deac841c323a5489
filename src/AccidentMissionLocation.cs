/*
 * Runs the accident mission as a timed sequence of steps. The vehicle drives at normal speed and
 * stops on arrival. The paramedics walk out, and then the touch trigger becomes active. A touch
 * plays the action cloud, switches to the resolved animation and skin, and brings the paramedics
 * back. It then opens the blocker, sends the vehicle off fast and calls onMissionFinished.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using DG.Tweening;

public class AccidentMissionLocation : MissionLocation
{
    public MissionVehicleController vehicle;
    public GameObject touchTrigger;
    public GameObject blocker;
    public SkeletonAnimation skeletonAnimation;
    public AnimationWithSound sound;
    public ActionCloudAnimationView actionCloud;
    public ParamedicAnimationView paramedics;
    public string paramedicsResolvedSkinId;

    const string MISSION_RESOLVED_ANIMATION_STATE = "resolved";
    const float ACTION_CLOUD_DURATION = 4;
    const float PARAMEDICS_MOVE_DURATION = 2;

    public override void StartDrive()
    {
        vehicle.SetSpeed(MissionVehicleController.Speed.Normal);
        touchTrigger.SetActive(false);
    }
    
    public override void OnArrivedAtMissionLocation()
    {
        vehicle.acceptingTouchInput = false;
        vehicle.StopAtMission();
    }

    public override void StartMission(float missionDuration)
    {
        // missionDuration is not used; timing comes from PARAMEDICS_MOVE_DURATION instead.
        StartCoroutine(RunStartMission());
    }

    IEnumerator RunStartMission()
    {
        paramedics.MoveOut();
        yield return new WaitForSeconds(PARAMEDICS_MOVE_DURATION);
        
        // Touches are only enabled once the paramedics have had PARAMEDICS_MOVE_DURATION to walk
        // out.
        touchTrigger.SetActive(true);
    }

    IEnumerator FinishMission()
    {
        // The trigger is turned off before any wait, so it is inactive for the whole 6.5 seconds
        // (4 + 0.5 + 2) of the sequence.
        touchTrigger.SetActive(false);
        actionCloud.Show();
        sound.Stop();
        yield return new WaitForSeconds(ACTION_CLOUD_DURATION);
        
        // Loops the resolved animation on track 0, which replaces whatever that track was playing.
        skeletonAnimation.state.SetAnimation(0, MISSION_RESOLVED_ANIMATION_STATE, true);
        sound.Stop();

        paramedics.SetSkin(paramedicsResolvedSkinId);
        yield return new WaitForSeconds(0.5f);
        actionCloud.Hide();
        paramedics.MoveIn();
        yield return new WaitForSeconds(PARAMEDICS_MOVE_DURATION);

        blocker.gameObject.SetActive(false);

        vehicle.SetSpeed(MissionVehicleController.Speed.Fast);
        vehicle.LeaveMission();
        
        // Fires only after the vehicle has been told to leave.
        onMissionFinished();
    }

    public void OnTouch()
    {
        StartCoroutine(FinishMission());
    }

    public override MissionLocationData ToData(){
		return base.ToData();
	}
}
