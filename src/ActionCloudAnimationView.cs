/*
 * Pops a container in and out with a one-second DOTween scale between 0.1 and full size. Each
 * transition runs in a coroutine, so a new Show or Hide cancels the one in progress.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ActionCloudAnimationView : MonoBehaviour
{
    public GameObject container;

    public void Show()
    {
        // Stopping coroutines first keeps an interrupted Hide from reaching its deactivate step
        // after this Show begins.
        StopAllCoroutines();
        StartCoroutine(RunShow());
    }

    private IEnumerator RunShow()
    {
        container.transform.localScale = Vector3.one * 0.1f;
        container.SetActive(true);

        yield return container.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack).WaitForCompletion();
    }

    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(RunHide());
    }

    private IEnumerator RunHide()
    {
        container.transform.localScale = Vector3.one;
        container.SetActive(true);

        yield return container.transform.DOScale(Vector3.one * .1f, 1f).SetEase(Ease.InBack).WaitForCompletion();
        container.SetActive(false);
    }
}
