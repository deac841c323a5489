using UnityEngine;

public class TruckSpineController : MonoBehaviour
{
    public enum State
    {
        None,
        Stand,
        Drive,
        DriveFast,
        HopIn,
        HopInBig,
        DriveWithWheels
    }

    private const int SPINE_DEFAULT_TRACK = 0;

    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// The truck's skeleton holds a "char..." skin per character, as the vehicle skins do.
    /// </summary>
    public void SetSkin(CharacterSkinData skinData)
    {
        skeletonAnimation.skeleton.SetCharacterSkin(skinData);
    }

    /// <summary>
    /// Each state replaces whatever plays on the single Spine track; None leaves the current
    /// animation running.
    /// </summary>
    public void SetState(State newState)
    {
        switch (newState)
        {
            case State.Stand:
                SetAnimation("stand-driver", true);
                break;
            case State.Drive:
                SetAnimation("drive-regular", true);
                break;
            case State.DriveFast:
                SetAnimation("drive-fast", true);
                break;
            case State.HopIn:
                SetAnimation("hop-in", false);
                break;
            case State.HopInBig:
                SetAnimation("hop-in-big", false);
                break;
            case State.DriveWithWheels:
                SetAnimation("drive-wheels", true);
                break;
        }
    }

    private void SetAnimation(string id, bool loop)
    {
        skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, id, loop);
    }
}
