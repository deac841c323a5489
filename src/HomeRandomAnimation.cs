/*
 * Runs an endless cycle for the character container. It starts below the screen, rises after a
 * random delay, and plays one randomly chosen Spine animation. It then drops back down and rises
 * again at a new horizontal position. SetRandomPosition, TweenIn, PlayRandomAnimation and TweenOut
 * call each other in a loop and share the two target positions.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;

public class HomeRandomAnimation : MonoBehaviour
{
    public GameObject container;
    public SkeletonGraphic cop;

    List<string> animationNames = new List<string>
    {
        "idle-wave",
        "idle-flashlight",
        "blink",
        "stand",
        "tickle",
        "idle-donut",
        "idle-look"
    };

    Vector3 startPos;
    Vector3 targetPosStart;
    Vector3 targetPosEnd;

    // Use this for initialization
    void Start ()
    {
        // Offsetting by the screen height plus 200 keeps the container below the visible area
        // before its first rise.
        startPos = new Vector3(0f, -Screen.height - 200f, 0f);
        container.transform.localPosition = startPos;
        StartAnimation();
    }

    void StartAnimation()
    {
        SetRandomPosition();
    }

    void SetRandomPosition()
    {
        // x runs from 0 to a quarter of the screen width; a width of 1080 gives a value between 0
        // and 270.
        var posX = UnityEngine.Random.Range(startPos.x, startPos.x + (Screen.width/ 4));
        targetPosStart = new Vector3(posX, startPos.y, 0f);
        targetPosEnd = new Vector3(posX, 0f, 0f);
        container.transform.localPosition = targetPosStart;
        TweenIn();
    }

    void TweenIn()
    {
        // The integer overload of Random.Range excludes its upper bound, so the rise waits a whole
        // number of seconds from 2 to 7.
        container.transform.DOLocalMove(targetPosEnd, 1f).SetEase(Ease.OutCubic).SetDelay(UnityEngine.Random.Range(2, 8)).OnComplete(() => 
        {
            PlayRandomAnimation();
        });
    }

    void PlayRandomAnimation()
    {
        int ranIndex = UnityEngine.Random.Range(0, animationNames.Count);
        string animationName = animationNames[ranIndex];
        // The Complete handler is attached to the TrackEntry returned for this play, so TweenOut
        // runs once after each animation.
        cop.AnimationState.SetAnimation(0, animationName, false).Complete += TweenOut;
    }

    void TweenOut(TrackEntry track)
    {
        container.transform.DOLocalMove(targetPosStart, 1f).SetEase(Ease.InCubic).OnComplete(() =>
        {
            SetRandomPosition();
        });
    }
}
