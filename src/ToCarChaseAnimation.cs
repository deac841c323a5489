/*
 * Leads into a car chase. On arrival, the crook car is empty with hidden wheels, and the gangster
 * grows from 0.8 scale in a frontal loot run, then turns to a shocked loop. A shock sound plays
 * after the run clip. Run flips the gangster and runs him to movementEndPosition, then hides him
 * and fills the car. It restores the wheels, enables and drives the car, and speeds the police car
 * up, finishing two seconds later.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class ToCarChaseAnimation : MissionAnimationBase
{
    public GangsterCarController crookCarController;
    public PoliceCarController policeCarController;
    public GangsterMissionView gangster;

    public Transform movementEndPosition;

    public override void RunOnArrivedAtMissionLocation()
    {
        crookCarController.spineAnimation.state.SetAnimation(0, "stand-empty", loop: true);

        crookCarController.ShowWheels(false);

        // From() makes 0.8 the starting scale and tweens back to the current scale over 1.2
        // seconds, matching the 1.2-second delay on "lootshock".
        gangster.skeletonAnimation.transform.DOScale(Vector3.one * 0.8f, 1.2f).From();

        gangster.skeletonAnimation.state.SetAnimation(0, "lootrun-frontal", loop: true);
        gangster.skeletonAnimation.state.AddAnimation(0, "lootshock", loop: true, delay: 1.2f);

        var duration = AnimationUtils.GetAnimationDuration(gangster.skeletonAnimation.state, "lootrun-frontal");
        this.ExecuteDelayed(duration, () =>
        {
            AudioService.instance.PlayEffect(AudioId.GangsterShocked);
        });
    }

    public override void Run(System.Action onFinished)
    {
        StartCoroutine(RunAnimation(onFinished));
    }

    private IEnumerator RunAnimation(System.Action onFinished)
    {
        // Mirrors the gangster skeleton before he runs off.
        gangster.skeletonAnimation.skeleton.flipX = true;
        float movementDuration = MoveCharacter(gangster.skeletonAnimation, movementEndPosition);
        // Waits the full move duration, so the gangster is hidden only once he reaches the end
        // position.
        yield return new WaitForSeconds(movementDuration);

        gangster.skeletonAnimation.gameObject.SetActive(false);

        crookCarController.spineAnimation.state.SetAnimation(0, "stand-driver", loop: true);

        AudioService.instance.PlayEffect(AudioId.GansterEnterVehicle);

        crookCarController.ShowWheels(true);

        yield return new WaitForSeconds(0.2f);

        // Enabling the controller lets its Unity callbacks run again, and it is done only after
        // the driver pose and wheels are back.
        crookCarController.enabled = true;
        crookCarController.spineAnimation.state.SetAnimation(0, "drive-regular", loop: true);

        policeCarController.SetSpeed(MissionVehicleController.Speed.Fast);

        AudioService.instance.PlayEffect(AudioId.CarStartFast);

        yield return new WaitForSeconds(2);

        // CarStartFast plays a second time, two seconds after the first, just before onFinished.
        AudioService.instance.PlayEffect(AudioId.CarStartFast);

        onFinished();
    }

    private float MoveCharacter(SkeletonAnimation skeletonAnimation, Transform endPosition)
    {
        var startPosition = skeletonAnimation.transform.position;
        // Uses factor 10 with the x distance; the result times the move and "blink", and
        // RunAnimation waits on it.
        var duration = AnimationUtils.GetDuration(startPosition.x, endPosition.position.x, 10, 0);

        skeletonAnimation.gameObject.SetActive(true);

        skeletonAnimation.state.SetAnimation(0, "lootrun", loop: true);
        skeletonAnimation.state.AddAnimation(0, "blink", loop: true, delay: duration);

        skeletonAnimation.gameObject.transform
            .DOMove(endPosition.position, duration)
            .SetEase(Ease.Linear);

        return duration;
    }
}
