/*
 * Plays a sound by AudioId through the AudioService returned by Singleton.Get, as a loop when loop
 * is set and as a one-shot effect otherwise, started from Start, OnEnable or an outside Play call.
 */
using UnityEngine;

public class AudioIdPlayer : MonoBehaviour
{
    // ------------------------------------------
    // Inspector
    // ------------------------------------------
    public AudioId audioId;
    public bool playOnStart;
    public bool playOnEnable;
    public bool loop;


    // ------------------------------------------
    // Mono
    // ------------------------------------------
    void Start()
    {
        if (playOnStart)
        {
            Play();
        }
    }

    private void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    public void Play()
    {
        if (loop)
        {
            Singleton.Get<AudioService>().PlayLoop(audioId);
        }
        else
        {
            Singleton.Get<AudioService>().PlayEffect(audioId);
        }
    }

    private void OnDisable()
    {
        // Runs on every disable, even when loop is off or nothing was started for this id.
        Singleton.Get<AudioService>().StopLoop(audioId);
    }
}
