/*
 * Shakes this object's position for three seconds, pauses for two, and repeats forever. Meanwhile
 * the alert image starts fully transparent and pulses between alpha 0 and 0.6 without end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AlertButtonAnimation : MonoBehaviour
{
    public Image alertImage;
	// Use this for initialization
	void Start ()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(gameObject.transform.DOShakePosition(3.0f, 15f, 12, 90, false, true));
        seq.AppendInterval(2.0f);
        // A loop count of -1 repeats the shake-and-pause sequence forever, giving a five-second
        // cycle.
        seq.SetLoops(-1);

        var color = alertImage.color;
        color.a = 0;
        alertImage.color = color;
        alertImage.DOFade(0.6f, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic).SetDelay(0.25f);
    }
}
