/*
 * Maps a character state and facing direction onto animations on one Spine track. SetState first
 * makes sure the skeleton exists, then clears the track unless the character is already panicking.
 * It then queues or directly sets the animation for the new state, and for movement-type states
 * flips the skeleton toward the requested side. The state and direction are stored for the next
 * comparison. SetSkin uses the same on-demand initialization before applying the skin.
 */
using Spine.Unity;
using UnityEngine;
using Spine;

public class CharacterSpineController : MonoBehaviour
{
    /// <summary>
    /// Every animation goes on track 0, so each new state replaces whatever was playing there.
    /// </summary>
    private const int SPINE_DEFAULT_TRACK = 0;

    public enum State
    {
        None,
        Idle,
        Walk,
        Run,
        Jump,
        Slide,
        IdleSpecial,
        Wave,
        Ask,
        Panic,
        Tickle,
        StandMask,
        RunMask,
        TakeMaskOff,
        StandMaskOff,
        ThrowMask,
        Climb,
        ShootWater,
        LureLevel,
        LureUp,
        Cheer,
        Shocked
    }

    public enum Direction
    {
        Left,
        Right
    }

    public Direction direction;
    /// <summary>
    /// Holds the previous state that ShouldReset compares against. It starts at the enum default,
    /// None.
    /// </summary>
    public State state;

    public GameObject container;
    public SkeletonAnimation skeletonAnimation;

    public void SetSkin(CharacterSkinData data)
    {
        EnsureSkeleton();
        SpineSkineUtils.SetCharacterSkin(skeletonAnimation.skeleton, data);
    }

    /// <summary>
    /// Builds the skeleton only when it is still missing, so SetSkin and SetState work even if
    /// called before it has been set up elsewhere.
    /// </summary>
    private void EnsureSkeleton()
    {
        if (skeletonAnimation.skeleton == null)
        {
            skeletonAnimation.Initialize(false);
        }
    }

    public void SetState(State newState, Direction newDirection = Direction.Left)
    {
        EnsureSkeleton();

        // An empty animation with zero mix clears track 0, so the animation queued below starts
        // right away instead of waiting behind the current loop. A repeated Panic skips this, so
        // the running panic loop is not restarted.
        if (ShouldReset(newState, state))
        {
            skeletonAnimation.state.SetEmptyAnimation(SPINE_DEFAULT_TRACK, 0);
        }

        switch (newState)
        {
            // Both Idle and None use the looping blink animation.
            case State.Idle:
            case State.None:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "blink", true, 0);
                break;

            case State.IdleSpecial:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "idle", true, 0);
                break;

            case State.Walk:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "walk", true, 0);
                SetDirection(newDirection);
                break;

            case State.Run:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "run", true, 0);
                SetDirection(newDirection);
                break;

            case State.Jump:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "jump-on", false, 0);
                SetDirection(newDirection);
                break;

            case State.Slide:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "slide", true, 0);
                break;

            case State.Ask:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "ask", true, 0);
                break;

            case State.Wave:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "wave", true, 0);
                break;

            case State.Panic:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "panic", true, 0);
                SetDirection(newDirection);
                break;

            case State.Tickle:
                skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "tickle", true, 0);
                break;

            case State.StandMask:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand-mask", true);
                break;

            case State.RunMask:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "run-mask", true);
                SetDirection(newDirection);
                break;

            case State.TakeMaskOff:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "mask-off", false);
                break;

            case State.StandMaskOff:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand-mask-off", true);
                break;

            case State.ThrowMask:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "mask-throw", false);
                break;

            case State.ShootWater:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "shoot", true);
                SetDirection(newDirection);
                break;

            case State.Climb:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "climb", true);
                SetDirection(newDirection);
                break;

            case State.LureLevel:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "lure-level", true);
                break;

            case State.LureUp:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "lure-up", true);
                SetDirection(newDirection);
                break;

            case State.Cheer:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "cheer", true);
                break;

            case State.Shocked:
                skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "shock", false);
                break;

            // Every named state has its own case. This branch only catches values outside the
            // enum, which are still recorded below.
            default:
                break;
        }

        state = newState;
        // The direction is stored even for states whose case never calls SetDirection.
        direction = newDirection;
    }

    /// <summary>
    /// Returns false only for Panic followed by Panic. Every other transition, including repeating
    /// the same non-panic state, clears the track first.
    /// </summary>
    private bool ShouldReset(State newState, State state)
    {
        return !(state == State.Panic && newState == State.Panic);
    }

    private void SetDirection(Direction newDirection)
    {
        // Left leaves the skeleton unmirrored and Right mirrors it horizontally.
        skeletonAnimation.skeleton.FlipX = (newDirection == Direction.Right);
    }
}
