/*
 * Plays an audio loop while this object is enabled and stops it on disable, and does nothing when
 * no AudioService instance exists.
 */
using UnityEngine;

public class PlayLoop : MonoBehaviour
{
    public AudioId loopId;

    void OnEnable() {
        if (AudioService.instance != null) {
            AudioService.instance.PlayLoop(loopId);
        }
    }

    void OnDisable() {
        if (AudioService.instance != null) {
            AudioService.instance.StopLoop(loopId);
        }
    }
}
