/*
 * Plays one of several audio loops, starting at a random index, and moves to the next loop in
 * order on NextState. With switchAutomatically set, StartMusic waits for the current loop's
 * duration and then calls NextState itself, so the loops play back to back.
 */
using System.Collections;
using UnityEngine;

public class CycleThroughAudioLoopsController : MonoBehaviour
{
    public AudioId[] audioLoops;
    public bool switchAutomatically;
    
    int _currentIndex;

    bool _musicStarted;

    void Start()
    {
        _currentIndex = Random.Range(0, audioLoops.Length);
        StartCoroutine(StartMusic());
    }

    IEnumerator StartMusic()
    {
        AudioService audioService = Singleton.Get<AudioService>();
        audioService.PlayLoop(audioLoops[_currentIndex]);

        if (switchAutomatically)
        {
            yield return new WaitForSeconds(audioService.GetDuration(audioLoops[_currentIndex], AudioLocalizationId.None));
            NextState();
        }
        else
        {
            yield return null;
        }
    }
    
    public void NextState()
    {
        // A call from outside ends the wait for the loop that is left, so one wait runs at a time.
        StopAllCoroutines();
        AudioService audioService = Singleton.Get<AudioService>();
        audioService.StopLoop(audioLoops[_currentIndex]);
        // The index wraps around: with three loops, index 2 advances to 0.
        _currentIndex = (_currentIndex + 1) % audioLoops.Length;
        StartCoroutine(StartMusic());
    }
}
