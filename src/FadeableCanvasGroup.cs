/*
 * Fades a CanvasGroup's alpha linearly to 1 or 0 over fadeDuration, or sets it directly, with at
 * most one fade running at a time.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class FadeableCanvasGroup : MonoBehaviour
{
    public float fadeDuration = 0.5f;
    
    CanvasGroup _canvasGroup;
    Tween _currentTween;

    CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null) {
                _canvasGroup = GetComponent<CanvasGroup>();
            }

            return _canvasGroup;
        }
    }

    public void FadeIn(Action onComplete)
    {
        FadeTo(1, fadeDuration, onComplete);
    }

    public void FadeOut(Action onComplete)
    {
        FadeTo(0, fadeDuration, onComplete);
    }

    public void SetAlpha(float alpha)
    {
        ResetTween();
        canvasGroup.alpha = alpha;
    }
    
    void FadeTo(float targetValue, float duration, Action onComplete)
    {
        ResetTween();
        // onComplete is called without a null check, so callers must pass a callback.
        _currentTween = canvasGroup.DOFade(targetValue, duration).SetEase(Ease.Linear).OnComplete(() => {
            _currentTween = null;
            onComplete();
        });
    }
        
    void ResetTween()
    {        
        if (_currentTween != null)
        {
            // The tween is killed without completing, so an interrupted fade's onComplete never
            // runs and alpha stays where that fade left it.
            _currentTween.Kill(false);
            _currentTween = null;
        }
    }
}
