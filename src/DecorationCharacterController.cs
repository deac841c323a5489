/*
 * Loops idle animations on a Spine decoration character, and on touch plays a one-shot reaction
 * before returning to idle. Names are drawn from shrinking copies of the configured lists that
 * refill when empty, so each name is drawn once per round.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class DecorationCharacterController : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public List<string> idleAnimationNames = new List<string>();
    private List<string> availableIdleAnimations = new List<string>();
    public List<string> touchAnimationNames = new List<string>();
    private List<string> availableTouchAnimations = new List<string>();

    void Start()
    {
        // A random start delay of up to half a second keeps several copies of this decoration from
        // animating in sync.
        float waitTime = UnityEngine.Random.Range(0f, 0.5f);
        skeletonAnimation.state.AddAnimation(0, GetRandomIdleAnimation(), true, waitTime);
    }

    public void OnTouch()
    {
        // Clearing the track with zero mix lets the touch animation start at once. The idle queued
        // after it resumes looping when the non-looping touch animation ends.
        skeletonAnimation.state.SetEmptyAnimation(0, 0);
        skeletonAnimation.state.AddAnimation(0, GetRandomTouchAnimation(), false, 0);
        skeletonAnimation.state.AddAnimation(0, GetRandomIdleAnimation(), true, 0);
    }

    private string GetRandomIdleAnimation()
    {
        // With no names configured, this returns null.
        if (idleAnimationNames.Count == 0)
        {
            return null;
        }
        if (availableIdleAnimations.Count == 0)
        {
            availableIdleAnimations = new List<string>(idleAnimationNames);
        }
        // With three names, successive draws see pools of 3, 2 and 1. The fourth draw refills the
        // pool with all three.
        int rand = UnityEngine.Random.Range(0, availableIdleAnimations.Count);
        string name = availableIdleAnimations[rand];
        availableIdleAnimations.RemoveAt(rand);
        return name;
    }

    private string GetRandomTouchAnimation()
    {
        if (touchAnimationNames.Count == 0)
        {
            return null;
        }
        if (availableTouchAnimations.Count == 0)
        {
            availableTouchAnimations = new List<string>(touchAnimationNames);
        }
        int rand = UnityEngine.Random.Range(0, availableTouchAnimations.Count);
        string name = availableTouchAnimations[rand];
        availableTouchAnimations.RemoveAt(rand);
        return name;
    }
}
