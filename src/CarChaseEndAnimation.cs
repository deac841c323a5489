/*
 * Ends a car chase in two steps. On arrival, the gangster car plays a crash clip, then loops a
 * stopped pose, and it can hide a wheel once the crash ends. Run then stops the car and switches
 * the police car to its empty pose. It places the officer at the police car's x and runs him to
 * the gangster car's x, with a cheer queued for when the run ends.
 */
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class CarChaseEndAnimation : MissionAnimationBase
{
    private const float POLICE_OFFICER_RUN_DURATION = 4f;

    public string crashAnimationId;
    public string crashStoppedAnimationId;

    public GangsterCarController gangsterCarController;
    public PoliceCarController policeCarController;

    public SkeletonAnimation policeOfficerSkeletonAnimation;

    public Transform movementEndPosition;

    public bool removeFrontWheel = true;

    public override void RunOnArrivedAtMissionLocation()
    {
        gangsterCarController.spineAnimation.state.SetAnimation(0, crashAnimationId, false);
        // Queued behind the crash clip, so the stopped pose takes over when the crash finishes
        // instead of cutting it short.
        gangsterCarController.spineAnimation.state.AddAnimation(0, crashStoppedAnimationId, true, 0);

        if (removeFrontWheel)
        {
            // The wheel is hidden only after the crash clip's length, so it disappears as the
            // crash ends rather than before it plays.
            var duration = AnimationUtils.GetAnimationDuration(gangsterCarController.spineAnimation.state, crashAnimationId);
            this.ExecuteDelayed(duration, () =>
            {
                gangsterCarController.wheels[0].GetComponent<SpriteRenderer>().enabled = false;
            });
        }

        AudioService.instance.PlayEffect(AudioId.GangsterCarBreakDown);
    }

    public override void Run(Action onFinished)
    {
        StartCoroutine(RunAnimation(onFinished));
    }

    private IEnumerator RunAnimation(Action onFinished)
    {
        gangsterCarController.Stop(0.5f);
        policeCarController.spineController.skeletonAnimation.state.SetAnimation(0, "stand-empty", loop: true);

        AudioService.instance.PlayEffect(AudioId.PoliceExitVehicle);

        // Only x is copied from the police car, so the officer keeps his own y and z and appears
        // beside the car.
        var pos = policeOfficerSkeletonAnimation.transform.position;
        pos.x = policeCarController.spineController.gameObject.transform.position.x;

        policeOfficerSkeletonAnimation.transform.position = pos;
        policeOfficerSkeletonAnimation.gameObject.SetActive(true);

        policeOfficerSkeletonAnimation.state.SetAnimation(0, "run", loop: true);
        // The cheer is queued about four seconds after the run starts, matching the length of the
        // move tween below.
        policeOfficerSkeletonAnimation.state.AddAnimation(0, "cheer", true, POLICE_OFFICER_RUN_DURATION);

        var posEnd = movementEndPosition.position;
        // movementEndPosition is moved in place to the gangster car's x, so the shared transform
        // keeps this x afterwards.
        posEnd.x = gangsterCarController.spineAnimation.gameObject.transform.position.x;
        movementEndPosition.position = posEnd;

        policeOfficerSkeletonAnimation.gameObject.transform
            .DOMove(movementEndPosition.position, POLICE_OFFICER_RUN_DURATION)
            .SetEase(Ease.Linear);

        // Waits three seconds, so onFinished fires one second before the four-second run tween
        // completes.
        yield return new WaitForSeconds(POLICE_OFFICER_RUN_DURATION - 1);

        onFinished();
    }
}
