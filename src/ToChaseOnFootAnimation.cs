/*
 * Leads into a chase on foot. On arrival, the gangster grows from 0.8 scale in a frontal loot run,
 * turns to a shocked loop after 1.5 seconds, and a shock sound plays after the run clip. Run
 * empties the police car, places the officer at its x and starts him toward movementEndPosition.
 * After 0.2 seconds it flips the gangster and sends him to the same target.
 */
using System.Collections;

using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class ToChaseOnFootAnimation : MissionAnimationBase
{
    private const float POLICE_OFFICER_RUN_DURATION = 4f;

    public PoliceCarController policeCarController;
    public SkeletonAnimation policeOfficerSkeletonAnimation;

    public GangsterMissionView gangster;

    public Transform movementEndPosition;

    public override void RunOnArrivedAtMissionLocation()
    {
        gangster.skeletonAnimation.transform.DOScale(Vector3.one * 0.8f, 1.5f).From();

        gangster.skeletonAnimation.state.SetAnimation(0, "lootrun-frontal", loop: true);
        gangster.skeletonAnimation.state.AddAnimation(0, "lootshock", loop: true, delay: 1.5f);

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
        policeCarController.spineController.skeletonAnimation.state.SetAnimation(0, "stand-empty", loop: true);

        AudioService.instance.PlayEffect(AudioId.PoliceExitVehicle);

        var pos = policeOfficerSkeletonAnimation.transform.position;
        pos.x = policeCarController.spineController.gameObject.transform.position.x;

        policeOfficerSkeletonAnimation.transform.position = pos;

        MoveCharacter(policeOfficerSkeletonAnimation, movementEndPosition, animationId: "run");

        yield return new WaitForSeconds(0.2f);

        gangster.skeletonAnimation.skeleton.flipX = true;

        MoveCharacter(gangster.skeletonAnimation, movementEndPosition, animationId: "lootrun");

        // POLICE_OFFICER_RUN_DURATION minus 2 is two seconds, so onFinished doesn't wait for
        // either computed run to end.
        yield return new WaitForSeconds(POLICE_OFFICER_RUN_DURATION - 2);

        onFinished();
    }

    private void MoveCharacter(SkeletonAnimation skeletonAnimation, Transform endPosition, string animationId = "run")
    {
        var startPosition = skeletonAnimation.transform.position;
        // Each character's duration is computed from its own start x, so the two runs can end at
        // different times; it also delays "blink".
        var duration = AnimationUtils.GetDuration(startPosition.x, endPosition.position.x, 8, 0);

        skeletonAnimation.gameObject.SetActive(true);

        skeletonAnimation.state.SetAnimation(0, animationId, loop: true);
        skeletonAnimation.state.AddAnimation(0, "blink", loop: true, delay: duration);

        skeletonAnimation.gameObject.transform
            .DOMove(endPosition.position, duration)
            .SetEase(Ease.Linear);
    }
}
