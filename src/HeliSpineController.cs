/*
 * Turns a State value into Spine animations on a single track of the attached skeleton, and
 * forwards skin changes to that skeleton. Start and Land play a one-shot animation and then queue
 * a looping follow-up. None matches no case, so the current animation keeps running.
 */
using UnityEngine;

public class HeliSpineController : MonoBehaviour
{
    public enum State
    {
        None,
        Fly,
        HopIn,
        HopInPilot,
        Stand,
        StandPilot,
        Start,
        Land
    }

    /// <summary>
    /// Every call uses this track, so each SetAnimation replaces whatever is playing and drops
    /// anything queued on it.
    /// </summary>
    private const int SPINE_DEFAULT_TRACK = 0;

    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    public void SetSkin(CharacterSkinData skinData)
    {
        skeletonAnimation.skeleton.SetCharacterSkin(skinData);
    }

    public void SetState(State newState)
    {
        switch (newState)
        {
            case State.Fly:
                SetAnimation("fly", true);
                break;
            case State.HopIn:
                SetAnimation("hop-in", false);
                break;
            case State.HopInPilot:
                SetAnimation("hop-in-pilot", false);
                break;
            case State.Stand:
                SetAnimation("stand", false);
                break;
            case State.StandPilot:
                SetAnimation("stand-pilot", false);
                break;
            case State.Start:
                SetAnimation("start", false);
                // Queued to follow the one-shot start, so lift-off plays once and then fly loops.
                AddAnimation("fly", true);
                break;
            case State.Land:
                SetAnimation("landing", false);
                AddAnimation("stand-pilot", true);
                break;
        }
    }

    private void SetAnimation(string id, bool loop)
    {
        skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, id, loop);
    }

    private void AddAnimation(string id, bool loop, float delay = 0)
    {
        skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, id, loop, delay);
    }
}
