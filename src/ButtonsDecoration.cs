/*
 * Alternates random idle pauses with random bursts of activity. During a burst, one randomly
 * picked item at a time is shown and the rest are hidden. The Animation coroutine flips the shared
 * _active flag on a timer. While the flag is set, Update swaps the shown item each time
 * frameDuration elapses.
 */
using System.Collections;
using UnityEngine;

public class ButtonsDecoration : MonoBehaviour
{
    public float idleDurationMin;
    public float idleDurationMax;
    public float activityDurationMin;
    public float activityDurationMax;
    public float frameDuration;
    public GameObject [] items;

    private bool _active;
    private float _currentDuration;

    void Start()
    {
        StartCoroutine(Animation());
    }

    private IEnumerator Animation()
    {
        while (true)
        {
            _active = false;
            float idleDuration = Random.Range(idleDurationMin, idleDurationMax);
            yield return new WaitForSeconds(idleDuration);
            _active = true;
            // Starting the counter at frameDuration makes the first swap happen on the next Update
            // rather than after a full frame's wait.
            _currentDuration = frameDuration;
            float activityDuration = Random.Range(activityDurationMin, activityDurationMax);
            yield return new WaitForSeconds(activityDuration);
        }
    }

    void Update()
    {
        if (!_active)
        {
            return;
        }
        _currentDuration += Time.deltaTime;
        if (_currentDuration > frameDuration)
        {
            // The int overload excludes the upper bound, so rand is always a valid index. The same
            // item can be picked twice in a row. When a burst ends, the last shown item stays
            // visible.
            int rand = Random.Range(0, items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].SetActive(i == rand);
            }
            _currentDuration = 0;
        }
    }
}
