/*
 * On touch, plays one of two fountain animations picked at random, once without looping, and plays
 * the flushing sound.
 */
using Spine.Unity;
using UnityEngine;

public class ToiletDecoration : MonoBehaviour
{
    public SkeletonAnimation fountainAnimation;

    public void OnTouch()
    {
        string animationId = RandomUtils.TrueOrFalse() ? "blast" : "blast-duck";
        fountainAnimation.state.SetAnimation(0, animationId, false);

        Singleton.Get<AudioService>().PlayEffect(AudioId.ToiletFlushing);
    }
}
