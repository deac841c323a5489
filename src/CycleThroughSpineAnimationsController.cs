/*
 * Switches a Spine skeleton between looping animations on track 0 each time NextState is called.
 */
using Spine.Unity;
using UnityEngine;

public class CycleThroughSpineAnimationsController : MonoBehaviour
{
    const int SPINE_DEFAULT_TRACK = 0;

    public string[] animationIds;

    public SkeletonAnimation skeletonAnimation;

    int _currentIndex;

    public void NextState()
    {
        // The index starts at 0 without anything being played, so the first call shows
        // animationIds[1] and later calls wrap back to 0.
        _currentIndex = (_currentIndex + 1) % animationIds.Length;

        Debug.LogFormat("[CycleThroughSpineAnimationsController::NextState] Setting state {0}", animationIds[_currentIndex]);

        skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, animationIds[_currentIndex], true);
    }
}
