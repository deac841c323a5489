using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class WatertapDecoration : MonoBehaviour
{
    public SkeletonAnimation waterAnimation;

    private List<string> states = new List<string> {"idle", "on"};
    private int index;

    private void Start()
    {
        // The int Range excludes its upper bound, so either state can be the first.
        index = Random.Range(0, states.Count);
        waterAnimation.state.SetAnimation(0, states[index], true);
    }

    public void OnTouch()
    {
        // Each touch toggles between the two states.
        index++;
        index %= states.Count;
        waterAnimation.state.SetAnimation(0, states[index], true);
    }
}
