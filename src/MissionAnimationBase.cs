/*
 * Base for mission animations with empty hooks; Run calls onFinished at once, so a subclass that
 * doesn't override it finishes immediately.
 */
using System;
using UnityEngine;

public class MissionAnimationBase : MonoBehaviour
{
    public virtual void SetUp()
    {
    }

    public virtual void RunOnArrivedAtMissionLocation()
    {
    }

    public virtual void Run(Action onFinished)
    {
        onFinished();
    }
}
