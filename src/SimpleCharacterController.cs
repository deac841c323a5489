/*
 * Plays the named looping animations one at a time in list order. Start plays the first, and each
 * StartNextAnimationLoop call advances to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;


public class SimpleCharacterController : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;

    private int animationIndex;

    public List<string> animationNames = new List<string>();

    void Start () {
        StartAnimating();
    }

    public void StartNextAnimationLoop () {
        animationIndex++;
        StartAnimating();
    }

    private void StartAnimating()
    {
        // Past the end of the list nothing changes, so the last animation keeps looping. The index
        // keeps counting up anyway.
        if (animationIndex < animationNames.Count) {
            // Clearing the track with zero mix makes the new loop replace the old one at once
            // instead of queuing behind it.
            skeletonAnimation.state.SetEmptyAnimation(0, 0);
            skeletonAnimation.state.AddAnimation(0, animationNames[animationIndex], true, 0);
        }
    }
}
