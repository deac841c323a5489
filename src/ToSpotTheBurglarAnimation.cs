/*
 * Brings the officer out of the emptied police car at its x and runs him to movementEndPosition.
 * On arrival, he loops a rear-facing run while scaling to (-0.8, 0.8, 0.8) over 1.5 seconds.
 * onFinished fires right away, without waiting for that tween.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class ToSpotTheBurglarAnimation : MissionAnimationBase
{
    public PoliceCarController policeCarController;
    public SkeletonAnimation policeOfficerSkeletonAnimation;

    public Transform movementEndPosition;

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

        float duration = MoveCharacter(policeOfficerSkeletonAnimation, movementEndPosition);

        yield return new WaitForSeconds(duration);

        // The negative x scale mirrors the officer, and this tween keeps running after onFinished
        // is called.
        policeOfficerSkeletonAnimation.transform.DOScale(new Vector3(-0.8f, 0.8f, 0.8f), 1.5f);
        policeOfficerSkeletonAnimation.state.SetAnimation(0, "run-rear", loop: true);

        onFinished();
    }

    private float MoveCharacter(SkeletonAnimation skeletonAnimation, Transform endPosition)
    {
        var startPosition = skeletonAnimation.transform.position;
        // The duration is returned so RunAnimation waits exactly the move time before the turn.
        var duration = AnimationUtils.GetDuration(startPosition.x, endPosition.position.x, 8, 0);

        skeletonAnimation.gameObject.SetActive(true);

        skeletonAnimation.state.SetAnimation(0, "run", loop: true);
        skeletonAnimation.state.AddAnimation(0, "blink", loop: true, delay: duration);

        skeletonAnimation.gameObject.transform
            .DOMove(endPosition.position, duration)
            .SetEase(Ease.Linear);

        return duration;
    }
}
