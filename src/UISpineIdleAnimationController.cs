/*
 * Drives the inherited idle sequence through a SkeletonGraphic's AnimationState, so it works for
 * characters on a UI canvas.
 */
using UnityEngine;
using Spine.Unity;

public class UISpineIdleAnimationController : SpineIdleAnimationController
{
    public SkeletonGraphic skeletonGraphic;

    protected override Spine.AnimationState animationState
    {
        get
        {
            return skeletonGraphic.AnimationState;
        }
    }
}
