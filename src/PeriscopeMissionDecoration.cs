using UnityEngine;
using DG.Tweening;

public class PeriscopeMissionDecoration : MonoBehaviour
{
    public float yOffset;
    public float movementDuration;
    public float idleDuration;

    /// <summary>
    /// Periscope starts yOffset below its placed position, rises back to it, idles, then sinks down
    /// to where it started, so each loop restarts from the lowered end.
    /// </summary>
    void Start()
    {
        var pos = transform.localPosition;
        pos.y -= yOffset;

        transform.localPosition = pos;

        var sequence = DOTween.Sequence();

        sequence.Append(transform.DOLocalMoveY(pos.y + yOffset, movementDuration).SetEase(Ease.InOutQuad))
            .AppendInterval(idleDuration)
            .Append(transform.DOLocalMoveY(pos.y, movementDuration).SetEase(Ease.InOutQuad))
            .SetLoops(-1, LoopType.Restart);
    }
}
