/*
 * Connects a MissionAnimationBase to the mission lifecycle. SetUp, arrival and start are passed on
 * to the animation. The animation's completion callback starts FinishMission, which can release
 * the blocker and send the vehicle off, then waits one second before calling onMissionFinished.
 */
using System.Collections;
using UnityEngine;

public class AnimationMissionLocation : MissionLocation
{
    public MissionVehicleController vehicle;
    public GameObject blocker;
    public MissionAnimationBase missionAnimation;
    public bool vehicleShouldLeaveOnFinished = true;

    public override void SetUp()
    {
        missionAnimation.SetUp();
    }

    public override void StartDrive()
    {
        vehicle.SetSpeed(MissionVehicleController.Speed.Normal);
    }

    public override void OnArrivedAtMissionLocation()
    {
        vehicle.acceptingTouchInput = false;
        vehicle.StopAtMission();
        missionAnimation.RunOnArrivedAtMissionLocation();
    }

    public override void StartMission(float missionDuration)
    {
        // The callback the animation receives is what starts FinishMission.
        missionAnimation.Run(delegate {
            StartCoroutine(FinishMission());
        });
    }

    IEnumerator FinishMission(){
        // When false, the blocker stays in place and the vehicle stays stopped, but
        // onMissionFinished still fires after the wait.
        if(vehicleShouldLeaveOnFinished) {
            blocker.gameObject.SetActive(false);
            vehicle.SetSpeed(MissionVehicleController.Speed.Fast);
            vehicle.LeaveMission();
        }

        yield return new WaitForSeconds(1);

        onMissionFinished();
    }
}
