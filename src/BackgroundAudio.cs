/*
 * Plays a random clip from backgroundSounds after each random wait, forever, through the shared
 * AudioService. The loop runs for this object's lifetime and is stopped in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundAudio : MonoBehaviour
{
    public List<AudioId> backgroundSounds;

    public int minWaitingTime = 5;
    public int maxWaitingTime = 10;

    void Start()
    {
        StartCoroutine(PlayBackgroundAudio());
    }

    IEnumerator PlayBackgroundAudio()
    {
        while (true)
        {
            // Unity's integer Random.Range excludes the maximum, so the defaults 5 and 10 give a
            // wait of 5 to 9 whole seconds. The wait is taken even when the list is empty.
            int waitingTime = Random.Range(minWaitingTime, maxWaitingTime);
            Debug.Log("waitingtime: " + waitingTime);
            yield return new WaitForSeconds(waitingTime);

            if (backgroundSounds.Count > 0)
            {
                int randomIndex = Random.Range(0, backgroundSounds.Count);
                Debug.Log("randomIndex: " + randomIndex);
                Singleton.Get<AudioService>().PlayEffect(backgroundSounds[randomIndex]);
            }
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
