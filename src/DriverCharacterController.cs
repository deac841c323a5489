/*
 * Plays random idle gestures on a driver character until EnterVehicle is called. It then runs the
 * character to an entry point, moves it into the vehicle, notifies the vehicle and hides the
 * skeleton. The Idle coroutine loops while the state is Idle. EnterVehicle changes the state and
 * builds a DOTween sequence of the run, the hop-in move and a final callback. SetSkin initializes
 * the skeleton on demand before applying the skin with baseSkinId.
 */
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;


public class DriverCharacterController : MonoBehaviour
{
    private const int SPINE_DEFAULT_TRACK = 0;

    private enum State
    {
        None,
        Idle,
        EnteringVehicle,
        InVehicle
    }

    public SkeletonAnimation skeletonAnimation;
    public GameObject characterContainer;

    public CharacterMovementPosition enterPosition;
    public CharacterMovementPosition inVehiclePosition;

    private const float RUNNING_SPEED = 5f;

    public string baseSkinId;

    private State _state;

    private Tweener _currentTween;

    public void SetSkin(CharacterSkinData data)
    {
        EnsureSkeleton();
        SpineSkineUtils.SetDriverSkin(skeletonAnimation, data, baseSkinId);
    }

    private void EnsureSkeleton()
    {
        if (skeletonAnimation.skeleton == null)
        {
            skeletonAnimation.Initialize(false);
        }
    }

    void Start()
    {
        _state = State.Idle;
        StartCoroutine(Idle());
    }

    private IEnumerator Idle()
    {
        while (_state == State.Idle)
        {
            // Gestures are 8 to 14 seconds apart. The chosen gesture plays once, then the blink
            // loop runs until the next pick.
            float delay = UnityEngine.Random.Range(8f, 14f);
            // The int range yields 0, 1 or 2. A 0 falls to the default branch, so scratch is
            // picked about two times in three.
            switch (UnityEngine.Random.Range(0, 3))
            {
                default:
                    // Case 0

                    skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "idle-nosepick", false);
                    break;
                case 1:
                case 2:
                    skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "idle-scratch", false);
                    break;
            }
            skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "stand-blink", true, 0f);
            // The loop condition is rechecked only after this wait, so leaving Idle ends the
            // gestures once the current delay runs out.
            yield return new WaitForSeconds(delay);
        }
    }

    public void EnterVehicle(HouseVehicleController vehicle)
    {
        _state = State.EnteringVehicle;

        // Stops a RunTo movement still in progress. The sequence built below is not kept in
        // _currentTween.
        if (_currentTween != null)
        {
            _currentTween.Kill();
        }

        skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "run", true);
        Sequence sequence = DOTween.Sequence();
        Vector3 enterDestination = enterPosition.transform.position;
        // Only the x coordinates go into the duration, so height differences do not lengthen the
        // run.
        float duration = AnimationUtils.GetDuration(characterContainer.transform.position.x, enterDestination.x, RUNNING_SPEED);
        // The skeleton is flipped only when the entry point lies to the right. Otherwise flipX
        // keeps its previous value.
        if (enterDestination.x > characterContainer.transform.position.x)
        {
            skeletonAnimation.skeleton.flipX = true;
        }
        sequence.Append(characterContainer.transform.DOMove(enterDestination, duration).SetEase(Ease.Linear));
        sequence.AppendCallback(() => {
            skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "hop-in", false);
        });
        Vector3 inVehicleDestination = inVehiclePosition.transform.position;
        // The move into the vehicle always takes half a second, whatever the distance.
        float hopInDuration = 0.5f;
        sequence.Append(characterContainer.transform.DOMove(inVehicleDestination, hopInDuration).SetEase(Ease.Linear));
        // Runs after both moves finish: the vehicle is told the driver has entered, the skeleton's
        // object is hidden, and the state becomes InVehicle.
        sequence.AppendCallback(() => {
            vehicle.DriverEnters();
            skeletonAnimation.gameObject.SetActive(false);
            _state = State.InVehicle;
        });
        sequence.Play();
    }

    private void RunTo(Vector3 endPosition, Action onDestinationReached)
    {
        float duration = AnimationUtils.GetDuration(characterContainer.transform.position.x, endPosition.x, RUNNING_SPEED);
        _currentTween = characterContainer.transform
            .DOMove(endPosition, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                // _currentTween is cleared before the callback runs, so the callback can start
                // another tween without it being overwritten afterwards.
                _currentTween = null;
                onDestinationReached();
            });
    }
}
