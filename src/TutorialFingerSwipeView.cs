/*
 * Animates a tutorial swipe finger in an endless loop, drawing its trail on the overlay sorting
 * layer.
 */
using DG.Tweening;
using UnityEngine;

public class TutorialFingerSwipeView : MonoBehaviour
{
    public TrailRenderer trail;

    private void Awake()
    {
        trail.sortingLayerName = "Overlay";
        trail.sortingOrder = 2000;
        
        // Each cycle starts at local y = 2, moves to -2 in 0.5 s, then holds for 1.5 s, so one
        // loop lasts 2 s. `SetLoops(-1)` repeats it forever.
        var position = transform.localPosition;
        position.y = 2f;
        transform.localPosition = position;

        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMoveY(-2f, 0.5f).SetEase(Ease.InOutQuad));
        sequence.AppendInterval(1.5f);
        
        sequence.SetLoops(-1);
    }
}
