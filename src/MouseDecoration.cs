/*
 * At start, with a 30 percent chance, schedules a single appearance of the mouse after a random
 * delay. The mouse plays appear, then an independent random subset of wait, idle and blink in that
 * order, and always ends with action.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class MouseDecoration : MonoBehaviour
{
    private const int PROBABILITY = 30;
    private const int APPEAR_MIN = 5;
    private const int APPEAR_MAX = 60;
    public SkeletonAnimation mouseAnimation;

    void Start()
    {
        // rand runs from 0 to 99, so 30 of its 100 values start the appearance.
        int rand = Random.Range(0, 100);
        if (rand < PROBABILITY)
        {
            StartCoroutine(ShowAnimation());

        }
    }

    private IEnumerator ShowAnimation()
    {
        // The int overload excludes the maximum, so the delay is a whole number of seconds from 5
        // to 59.
        yield return new WaitForSeconds(Random.Range(APPEAR_MIN, APPEAR_MAX));
        mouseAnimation.state.SetAnimation(0, "appear", false);
        if (RandomUtils.TrueOrFalse())
        {
            mouseAnimation.state.AddAnimation(0, "wait", false, 0);   
        }
        if (RandomUtils.TrueOrFalse())
        {
            mouseAnimation.state.AddAnimation(0, "idle", false, 0);        
        }
        if (RandomUtils.TrueOrFalse())
        {
            mouseAnimation.state.AddAnimation(0, "blink", false, 0);        
        }
        mouseAnimation.state.AddAnimation(0, "action", false, 0);
    }
}
