/*
 * Moves a character endlessly through the runningPositions points in order, using linear DOTween
 * moves whose completion callbacks start the next leg. Meanwhile the panic animation loops and the
 * sprite faces the direction of travel.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class CharacterPanicAnimation : MonoBehaviour
{
    public GameObject[] runningPositions;
    public GameObject characterContainer;
    public SkeletonAnimation skeletonAnimation;
    int _currentRunningPositionIndex = 0;

    const float RUNNING_SPEED = 8f;

    void Start()
    {
        RunTo(runningPositions[0].transform.position);
    }

    void RunTo(Vector3 endPosition)
    {
        Vector3 currentPosition = characterContainer.transform.position;
        float duration = AnimationUtils.GetDuration(currentPosition.x, endPosition.x, RUNNING_SPEED, 0.2f);

        characterContainer.transform.DOMove(endPosition, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() => {
                ContinueRunning();
            });

        skeletonAnimation.state.SetAnimation(0, "panic", true);
        // FlipX is true when the target lies right of, or level with, the current position.
        skeletonAnimation.skeleton.FlipX = characterContainer.transform.position.x <= endPosition.x;
    }

    void ContinueRunning()
    {
        _currentRunningPositionIndex++;
        // With three points, index 2 becomes 3 and wraps to 0.
        _currentRunningPositionIndex %= runningPositions.Length;

        RunTo(runningPositions[_currentRunningPositionIndex].transform.position);
    }
}
