/*
 * When touched while idle, plays a looping sound and the active animation for activeDuration
 * seconds, then returns to idle. Each touch moves on to the next sound in order. Lock stops any
 * playback, and touches are ignored from then on, because no member here leaves the Locked state.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class VehicleIdleTouchDecoration : MonoBehaviour
{
    private enum State
    {
        None,
        Idle,
        Busy,
        Locked
    }

    public AudioId[] sounds;
    public string spineAnimationActiveId;
    public string spineAnimationIdleId;
    public float activeDuration = 3f;

    public SkeletonAnimation spine;

    private State _state;
    private int _currentIndex;

    private void Awake()
    {
        // Starting at -1 makes the first touch play the first sound.
        _currentIndex = -1;
        _state = State.Idle;
    }

    public void OnTouch()
    {
        if (_state == State.Idle)
        {
            StartCoroutine(PlayNext());
        }
    }

    public void Lock()
    {
        if (_state != State.Locked)
        {
            StopAllCoroutines();
            Reset();

            _state = State.Locked;
        }
    }

    private IEnumerator PlayNext()
    {
        _state = State.Busy;

        // Example with three sounds: successive touches play indices 0, 1, 2, 0 and so on.
        _currentIndex = (_currentIndex + 1) % sounds.Length;
        AudioId sound = sounds[_currentIndex];

        Singleton.Get<AudioService>().PlayLoop(sound);
        spine.state.SetAnimation(0, spineAnimationActiveId, true);

        yield return new WaitForSeconds(activeDuration);

        Reset();
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        Reset();
    }

    private void Reset()
    {
        // Only the Busy state has a loop to stop, so in any other state this does nothing, and
        // Lock and OnDestroy can call it in any state.
        if (_state == State.Busy)
        {
            Singleton.Get<AudioService>().StopLoop(sounds[_currentIndex]);
            spine.state.SetAnimation(0, spineAnimationIdleId, false);

            _state = State.Idle;
        }
    }
}
