/*
 * Animates a full-screen transition. Show fades the canvas and badge in while a Spine animation
 * plays "in" and then loops "hold"; Hide plays "out", grows the badge and fades everything away.
 * Each one first stops any running coroutine and snaps to the opposite end state, and raises
 * onShown or onHidden only after its final fade finishes.
 */
using System;
using System.Collections;
using Spine.Unity;
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;

public class UITransitionView : View
{
  private const float TRANSITION_DURATION = 0.5f;

  public GameObject content;
  public CanvasGroup canvasGroup;
  public GameObject badge;
  public SkeletonGraphic spineAnimation;

  public event Action onShown = () => { };
  public event Action onHidden = () => { };

  public void Show()
  {
    // Stopping the coroutines means an interrupted Hide never reaches SetHidden or onHidden.
    StopAllCoroutines();
    SetHidden();
    StartCoroutine(RunShow());
  }

  private IEnumerator RunShow()
  {
    // Waits one frame after the reset before activating the content and starting the tweens.
    yield return null;

    content.SetActive(true);
    spineAnimation.AnimationState.SetAnimation(0, "in", false);
    spineAnimation.AnimationState.AddAnimation(0, "hold", true, 0f);

    var badgeIn = DOTween.Sequence();
    badgeIn.Append(badge.transform.DOScale(1f, TRANSITION_DURATION).SetEase(Ease.OutBack));
    badgeIn.Insert(0, badge.GetComponent<CanvasGroup>().DOFade(1f, TRANSITION_DURATION).SetEase(Ease.Linear));
    badgeIn.Play();

    yield return canvasGroup
      .DOFade(1f, TRANSITION_DURATION)
      .SetEase(Ease.Linear)
      .WaitForCompletion();

    SetShown();
    onShown();
  }

  private void SetShown()
  {
    canvasGroup.alpha = 1f;
    content.SetActive(true);
    badge.transform.localScale = Vector3.one;
    badge.GetComponent<CanvasGroup>().alpha = 1f;
  }

  public void Hide()
  {
    StopAllCoroutines();
    SetShown();
    StartCoroutine(RunHide());
  }

  private IEnumerator RunHide()
  {
    yield return null;

    spineAnimation.AnimationState.SetAnimation(0, "out", false);

    var badgeOut = DOTween.Sequence();
    badgeOut.Append(badge.transform.DOScale(5f, TRANSITION_DURATION).SetEase(Ease.InBack));
    badgeOut.Insert(0, badge.GetComponent<CanvasGroup>().DOFade(0f, TRANSITION_DURATION).SetEase(Ease.Linear));
    badgeOut.Play();

    // The canvas fade waits TRANSITION_DURATION before starting, so it begins as the 0.5 s badge
    // tween ends, and the whole hide takes about 1 s.
    yield return canvasGroup
      .DOFade(0f, TRANSITION_DURATION)
      .SetEase(Ease.Linear)
      .SetDelay(TRANSITION_DURATION * 1f)
      .WaitForCompletion();

    SetHidden();
    onHidden();
  }

  private void SetHidden()
  {
    canvasGroup.alpha = 0f;
    content.SetActive(false);
    // These are the start values for Show: the badge grows from 0.1 to scale 1 as it fades in.
    badge.transform.localScale = Vector3.one * 0.1f;
    badge.GetComponent<CanvasGroup>().alpha = 0f;
  }
}
