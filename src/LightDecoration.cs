/*
 * A light switch decoration that starts randomly on or off. A touch toggles between the on and off
 * objects and plays the sound for the new state.
 */
using UnityEngine;

public class LightDecoration : MonoBehaviour
{
    public GameObject on;
    public GameObject off;

    public AudioId audioIdSwitchOn = AudioId.LightOn;
    public AudioId audioIdSwitchOff = AudioId.LightOff;

    bool _isOn;

    void Awake()
    {
        // The int range yields 0 or 1, an even chance. Forcing sets both objects even when the
        // random state equals the default off.
        SetState(UnityEngine.Random.Range(0, 2) == 1, true);
    }

    public void OnTouch()
    {
        SetState(!_isOn);
        // _isOn already holds the new state, so switching off plays the off sound.
        Singleton.Get<AudioService>().PlayEffect(!_isOn ? audioIdSwitchOff : audioIdSwitchOn);
    }

    private void SetState(bool isOn, bool forced = false)
    {
        if (isOn == _isOn && !forced)
        {
            return;
        }
        _isOn = isOn;
        on.SetActive(_isOn);
        off.SetActive(!_isOn);
    }
}
