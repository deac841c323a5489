/*
 * Loops idle animations on a Spine decoration character. On touch it plays a one-shot animation
 * together with its paired sound effect, then goes back to idle. Idle names and animation-sound
 * pairs are each drawn from a shrinking copy of their configured list that is refilled when empty,
 * so each entry is used once per round.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class DecorationCharacterControllerWithAudio : MonoBehaviour
{
    /// <summary>
    /// Keeping an animation and its sound in one serializable entry guarantees they are always
    /// drawn together.
    /// </summary>
    [System.Serializable]
    public class AnimationSoundPair
    {
        public string animationId;
        public AudioId soundId;
    }

    public SkeletonAnimation skeletonAnimation;
    public List<string> idleAnimationNames = new List<string>();
    private List<string> availableIdleAnimations = new List<string>();
    public List<AnimationSoundPair> touchAnimationSoundPairs = new List<AnimationSoundPair>();
    private List<AnimationSoundPair> availabletouchAnimationSoundPairs = new List<AnimationSoundPair>();

    void Start()
    {
        // A random delay of up to half a second keeps several copies from starting in sync.
        float waitTime = UnityEngine.Random.Range(0f, 0.5f);
        skeletonAnimation.state.AddAnimation(0, GetRandomIdleAnimation(), true, waitTime);
    }

    public void OnTouch()
    {
        // Clearing track 0 with zero mix makes the touch animation start immediately, followed by
        // a looping idle.
        skeletonAnimation.state.SetEmptyAnimation(0, 0);
        AnimationSoundPair pair = GetRandomAnimationSoundPair();
        skeletonAnimation.state.AddAnimation(0, pair.animationId, false, 0);
        // The sound is triggered when the touch animation is queued, not when it finishes.
        Singleton.Get<AudioService>().PlayEffect(pair.soundId);
        skeletonAnimation.state.AddAnimation(0, GetRandomIdleAnimation(), true, 0);
    }

    private string GetRandomIdleAnimation()
    {
        if (idleAnimationNames.Count == 0)
        {
            return null;
        }
        if (availableIdleAnimations.Count == 0)
        {
            availableIdleAnimations = new List<string>(idleAnimationNames);
        }
        int rand = UnityEngine.Random.Range(0, availableIdleAnimations.Count);
        string name = availableIdleAnimations[rand];
        availableIdleAnimations.RemoveAt(rand);
        return name;
    }

    private AnimationSoundPair GetRandomAnimationSoundPair()
    {
        if (touchAnimationSoundPairs.Count == 0)
        {
            return null;
        }
        if (availabletouchAnimationSoundPairs.Count == 0)
        {
            // The refilled pool holds references to the same pair objects as the configured list.
            availabletouchAnimationSoundPairs = new List<AnimationSoundPair>(touchAnimationSoundPairs);
        }
        int rand = UnityEngine.Random.Range(0, availabletouchAnimationSoundPairs.Count);
        AnimationSoundPair pair = availabletouchAnimationSoundPairs[rand];
        // Removing the drawn pair means it cannot come up again until every other pair has been
        // used.
        availabletouchAnimationSoundPairs.RemoveAt(rand);
        return pair;
    }
}
