/*
 * Moves a decoration along a repeating arc. It shifts half the distances left and down, rises
 * while drifting right, falls lower while drifting on, idles, then jumps back to the shifted spot.
 */
using UnityEngine;
using DG.Tweening;

public class FishMissionDecoration : MonoBehaviour
{
    public float yDistance;
    public float xDistance;
    public float movementDuration;
    public float idleDuration;

    void Start()
    {
        var pos = transform.localPosition;
        pos.x -= xDistance / 2f;
        pos.y -= yDistance / 2f;

        transform.localPosition = pos;

        var sequence = DOTween.Sequence();
        // With xDistance 4, yDistance 2 and start (0,0), it shifts to (-2,-1), peaks at (0,1) and
        // ends at (2,-3); Insert runs each x move alongside its y half.
        sequence.Append(transform.DOLocalMoveY(pos.y + yDistance, movementDuration / 2f).SetEase(Ease.OutCubic))
            .Insert(0, transform.DOLocalMoveX(pos.x + xDistance / 2f, movementDuration / 2f).SetEase(Ease.Linear))
            .Append(transform.DOLocalMoveY(pos.y - yDistance, movementDuration / 2f).SetEase(Ease.InCubic))
            .Insert(movementDuration / 2f, transform.DOLocalMoveX(pos.x + xDistance, movementDuration / 2f).SetEase(Ease.Linear))
            .AppendInterval(idleDuration)
            .SetLoops(-1, LoopType.Restart);
    }
}
