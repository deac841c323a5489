using Spine;

/// <summary>
/// Timing helpers for the character moves and cut-scenes: a move's time from its horizontal
/// distance, a Spine animation's length, and the facing for a move.
/// </summary>
public static class AnimationUtils
{
    /// <summary>
    /// Only the x distance counts; for example, 5 units at speed 10 take 0.5 seconds, and no move
    /// is shorter than minDuration.
    /// </summary>
    public static float GetDuration(float fromX, float toX, float speed = 4f, float minDuration = 0.2f)
    {
        return UnityEngine.Mathf.Max(UnityEngine.Mathf.Abs(toX - fromX) / speed, minDuration);
    }

    public static float GetAnimationDuration(AnimationState state, string animationName)
    {
        return state.Data.skeletonData.FindAnimation(animationName).Duration;
    }

    public static CharacterSpineController.Direction GetDirection(float fromX, float toX)
    {
        return toX > fromX ? CharacterSpineController.Direction.Right : CharacterSpineController.Direction.Left;
    }
}
