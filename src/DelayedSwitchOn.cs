/*
 * Each time this object is enabled, hides target and shows it again after a random delay between
 * durationMin and durationMax seconds, which is 0 to 0.5 by default. Disabling hides target and
 * cancels the pending reveal.
 */
using System.Collections;
using UnityEngine;

public class DelayedSwitchOn : MonoBehaviour
{
    public float durationMin;
    public float durationMax = 0.5f;
    public GameObject target;

    void OnEnable()
    {
        target.SetActive(false);
        StartCoroutine(Timer());
    }

    void OnDisable()
    {
        target.SetActive(false);
        StopAllCoroutines();
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(Random.Range(durationMin, durationMax));
        target.SetActive(true);
    }
}
