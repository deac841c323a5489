using System;
using UnityEngine;

/// <summary>
/// A place in a mansion room where a burglar can hide; a touch (wired from a TouchTrigger to
/// OnTouched) reports the spotted burglar.
/// </summary>
public class BurglarHidingSpot : MonoBehaviour
{
    public GangsterController burglar;

    public GangsterData gangsterData;

    public event Action<BurglarHidingSpot> onBurglarSpotted = delegate {};

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void SetUp(GangsterData data)
    {
        gangsterData = data;
        burglar.Setup(data);
    }

    public void OnTouched()
    {
        onBurglarSpotted(this);
    }
}
