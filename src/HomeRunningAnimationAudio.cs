/*
 * Schedules the home running-animation sound twice, at delays of 1.5 and 6.5 seconds, fetching the
 * AudioService singleton each time it fires.
 */
using UnityEngine;

public class HomeRunningAnimationAudio : MonoBehaviour
{
    public void Play()
    {
        this.ExecuteDelayed(1.5f, () =>
        {
            Singleton.Get<AudioService>().PlayEffect(AudioId.UIHomeRunningAnimation);
        });
        this.ExecuteDelayed(6.5f, () =>
        {
            Singleton.Get<AudioService>().PlayEffect(AudioId.UIHomeRunningAnimation);
        });
    }
}
