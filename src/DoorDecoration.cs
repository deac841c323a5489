/*
 * Toggles a door between open and closed visuals on touch and plays the matching sound. Opening a
 * door also closes every other door listed in closeOnOpen, so linked doors act as a group where at
 * most the last-opened one stays open.
 */
using UnityEngine;

public class DoorDecoration : MonoBehaviour
{
    public GameObject open;
    public GameObject closed;

    public AudioId audioIdOpen = AudioId.ClosetDoorOpen;
    public AudioId audioIdClose = AudioId.ClosetDoorClose;

    private bool _isOpen;
    public DoorDecoration [] closeOnOpen;

    void Awake()
    {
        // Forcing applies the closed default to both objects even though _isOpen already equals
        // it.
        SetState(_isOpen, true);
    }

    public void OnTouch()
    {
        SetState(!_isOpen);

        // _isOpen already holds the new state here, so a door that has just closed plays the close
        // sound.
        Singleton.Get<AudioService>().PlayEffect(!_isOpen ? audioIdClose : audioIdOpen);
    }

    public void Close()
    {
        SetState(false);
    }

    private void SetState(bool isOpen, bool forced = false)
    {
        if (isOpen == _isOpen && !forced)
        {
            return;
        }
        _isOpen = isOpen;
        open.SetActive(_isOpen);
        closed.SetActive(!_isOpen);
        if (_isOpen)
        {
            foreach (DoorDecoration item in closeOnOpen)
            {
                // Skipping itself lets a door appear in its own list. Close never cascades
                // further, because only opening closes others.
                if (item != this)
                {
                    item.Close();
                }
            }
        }
    }
}
