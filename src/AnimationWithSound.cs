/*
 * Plays one Spine animation on track 0 over and over from Start, firing its sound effect on each
 * pass unless it is AudioId.None, and waits out the animation's length before restarting. Stop
 * ends the loop.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class AnimationWithSound : MonoBehaviour
{
    [System.Serializable]
    public class AnimationSoundPair
    {
        public string animationId;
        public AudioId soundId;
    }

    public AnimationSoundPair animationAndSound;
    public SkeletonAnimation skeletonAnimation;
    bool _shouldRun = false;

    void Start()
    {
        StartCoroutine(RunLoop());
    }

    public void Stop()
    {
        StopAllCoroutines();
    }

    IEnumerator RunLoop()
    {
        while (true)
        {
            skeletonAnimation.state.SetAnimation(0, animationAndSound.animationId, false);
            float animationDuration = skeletonAnimation.state.Data.skeletonData.FindAnimation(animationAndSound.animationId).Duration;

            if (animationAndSound.soundId != AudioId.None) {
                AudioService.instance.PlayEffect(animationAndSound.soundId);
            }

            // Waiting the looked-up duration lets the non-looping animation finish before the next
            // pass replays it and its sound.
            yield return new WaitForSeconds(animationDuration);
        }
    }
}
