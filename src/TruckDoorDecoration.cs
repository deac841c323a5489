/*
 * Opens or closes a truck door on touch, playing the roll animation and the matching sound.
 * Closing and Opening last 0.5 seconds, and touches during that time are ignored.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class TruckDoorDecoration : MonoBehaviour
{
    private enum State
    {
        None,
        Closing,
        Closed,
        Opening,
        Open
    }

    public SkeletonAnimation spine;

    private State _state;

    private void Start()
    {
        spine.state.SetAnimation(0, "shut", false);
        _state = State.Closed;
    }

    public void OnTouched()
    {
        if (_state == State.Open || _state == State.Closed)
        {
            StartCoroutine(ChangeState());
        }
    }

    private IEnumerator ChangeState()
    {
        // Only Open or Closed reach this point, so Open becomes Closing and Closed becomes
        // Opening.
        _state = _state == State.Open ? State.Closing : State.Opening;

        string animationId = _state == State.Opening ? "roll-up" : "roll-down";
        spine.state.SetAnimation(0, animationId, false);

        Singleton.Get<AudioService>()
                .PlayEffect(_state == State.Opening
                        ? AudioId.TruckDoorOpen
                        : AudioId.TruckDoorClose);

        // The wait is a fixed half second and does not follow the animation's length.
        yield return new WaitForSeconds(0.5f);

        _state = _state == State.Opening ? State.Open : State.Closed;
    }
}
