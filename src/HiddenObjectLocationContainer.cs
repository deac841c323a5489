/*
 * Models a closable container over a hidden-object location. In the Active state it shows the
 * closed decoration and hides the location. In the Inactive state it shows the open decoration and
 * the location. It starts Active in Awake, and each touch toggles the state with a door sound.
 */
using UnityEngine;

public class HiddenObjectLocationContainer : MonoBehaviour
{
    public enum State
    {
        None,
        Active,
        Inactive
    }

    public GameObject closedDecoration;
    public GameObject openDecoration;
    public HiddenObjectLocation hiddenObjectLocation;
    public AudioId audioIdOpen = AudioId.ClosetDoorOpen;
    public AudioId audioIdClose = AudioId.ClosetDoorClose;

    public State state { get; private set; }

    private void Awake()
    {
        SetState(State.Active);
    }

    private void SetState(State newState)
    {
        state = newState;

        closedDecoration.SetActive(state == State.Active);
        openDecoration.SetActive(state == State.Inactive);

        hiddenObjectLocation.gameObject.SetActive(state == State.Inactive);
    }

    public void OnTouch()
    {
        if (state == State.Active)
        {
            Singleton.Get<AudioService>().PlayEffect(audioIdOpen);
            
            SetState(State.Inactive);
        }
        else
        {
            // Closing is refused while the inner location's touch is active.
            if (!hiddenObjectLocation.touchIsActive)
            {
                Singleton.Get<AudioService>().PlayEffect(audioIdClose);

                SetState(State.Active);
            }
        }
    }
}
