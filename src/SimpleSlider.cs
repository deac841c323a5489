/*
 * Shows a value as a bar by sliding a mask along local Y. Each change to min, max or val starts a
 * new 0.5 second OutSine tween.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleSlider : MonoBehaviour
{
    public GameObject back;
    public GameObject front;
    public GameObject mask;
    
    public float barHeight;

    float _min;
    public float min
    {
        get
        {
            return _min;
        }
        set
        {
            _min = value;
            UpdateImages();
        }
    }

    float _val;
    float range = 1f;
    float _max = 1f;
    public float max
    {
        get
        {
            return _max;
        }
        set
        {
            _max = value;
            UpdateImages();
        }
    }
    public float val
    {
        get
        {
            return _val;
        }
        set
        {
            _val = value;
            UpdateImages();
        }
    }

    void Start()
    {
        range = max - min;
    }

    void UpdateImages()
    {
        range = max - min;
        // Example: barHeight 100, min 0, max 1 and val 0.25 give -75, and val 1 gives 0.
        float targetY = -barHeight + barHeight * ((val - min) / range);
        mask.transform.DOLocalMoveY(targetY, 0.5f).SetEase(Ease.OutSine);
    }
}
