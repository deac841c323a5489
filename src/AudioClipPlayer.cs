/*
 * Plays one inspector-assigned clip at the inspector volume through the AudioService returned by
 * Singleton.Get, either when Play is called or once in Start when playOnStart is set.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    // ------------------------------------------
    // Inspector
    // ------------------------------------------
    public AudioClip clip;
    public float volume;
    public bool playOnStart;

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

    public void Play()
    {
        Singleton.Get<AudioService>().PlayClip(clip, volume);
    }
}
