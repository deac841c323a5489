/*
 * Makes a screen flicker. A coroutine alternates between idle and active periods of random length,
 * and during an active period Update switches to a random sprite every frameDuration seconds.
 */
using System.Collections;
using UnityEngine;

public class ScreensDecoration : MonoBehaviour
{
    public float idleDurationMin;
    public float idleDurationMax;
    public float activityDurationMin;
    public float activityDurationMax;
    public float frameDuration;

    public SpriteRenderer image;

    public Sprite[] sprites;

    private bool _active;
    private float _currentDuration;

    private void Start()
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
            // Starting at frameDuration makes the first sprite change happen on the next Update
            // instead of after a full frame interval.
            _currentDuration = frameDuration;
            float activityDuration = Random.Range(activityDurationMin, activityDurationMax);

            yield return new WaitForSeconds(activityDuration);
        }
    }

    private void Update()
    {
        if (!_active)
        {
            return;
        }

        _currentDuration += Time.deltaTime;

        if (_currentDuration > frameDuration)
        {
            // The int form of Range leaves out its upper bound, so every index is valid; the same
            // sprite can be picked twice in a row.
            int index = UnityEngine.Random.Range(0, sprites.Length);
            image.sprite = sprites[index];
            _currentDuration = 0;
        }
    }
}
