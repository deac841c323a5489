/*
 * Runs a donut-shop step that waits for a tap. Run stores the finish callback and shows a touch
 * trigger. Continue, when wired to that trigger, hides it and runs the officer to the police car
 * with "donut-run". It then hides the officer and calls the stored callback.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System;

using UnityEngine;

public class DonutShopAnimation : MissionAnimationBase
{
    public PoliceCarController policeCarController;
    public SkeletonAnimation policeOfficerSkeletonAnimation;
    public GameObject touchTrigger;

    private Action _onFinished;

    public override void Run(Action onFinished)
    {
        // Stored because the callback is only invoked later from RunContinueAnimation, so Continue
        // must follow Run.
        _onFinished = onFinished;

        touchTrigger.SetActive(true);
     }

    public void Continue()
    {
        touchTrigger.SetActive(false);
        StartCoroutine(RunContinueAnimation());
    }

    private IEnumerator RunContinueAnimation()
    {
        var movementEndPosition = policeCarController.spineController.gameObject.transform;

        AudioService.instance.PlayEffect(AudioId.PoliceEnjoyDonut);

        var duration = MoveCharacter(policeOfficerSkeletonAnimation, movementEndPosition, "donut-run");

        yield return new WaitForSeconds(duration);

        policeOfficerSkeletonAnimation.gameObject.SetActive(false);

        AudioService.instance.PlayEffect(AudioId.PoliceEnterVehicle);

        _onFinished();
    }

    private float MoveCharacter(SkeletonAnimation skeletonAnimation, Transform endPosition, string movementAnimationId = "run")
    {
        var startPosition = skeletonAnimation.transform.position;
        // Duration comes from the x distance alone, passed with 4 and 0 to
        // AnimationUtils.GetDuration. The same value delays the queued "blink" and times the move,
        // and it is returned so the caller waits exactly that long.
        var duration = AnimationUtils.GetDuration(startPosition.x, endPosition.position.x, 4, 0);

        skeletonAnimation.gameObject.SetActive(true);

        skeletonAnimation.state.SetAnimation(0, movementAnimationId, loop: true);
        skeletonAnimation.state.AddAnimation(0, "blink", loop: true, delay: duration);

        skeletonAnimation.gameObject.transform
            .DOMove(endPosition.position, duration)
            .SetEase(Ease.Linear);

        return duration;
    }
}
