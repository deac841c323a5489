/*
 * Rotates a meter needle according to the charge level, and shakes a widget with an effect shown
 * while a nitro boost is active.
 */
using DG.Tweening;
using UnityEngine;

public class NitroGaugeView : MonoBehaviour
{
    public float angleMeterMin;
    public float angleMeterMax;

    public GameObject meter;
    public GameObject widget;
    public GameObject boostEffect;

    private DG.Tweening.Tweener tween;

    public void SetLevel(float level)
    {
        // Linear mapping: with min -90, max 90 and level 0.25, the angle is -45.
        float angle = angleMeterMin + ((angleMeterMax - angleMeterMin) * level);

        meter.transform.eulerAngles = new Vector3(0, 0, angle);
    }

    public void ActivateBoost()
    {
        tween = widget.transform.DOShakePosition(10f, 8f, 10, 90f, true);
        boostEffect.SetActive(true);
    }

    public void DeactivateBoost()
    {
        tween.Kill();
        boostEffect.SetActive(false);
    }
}
