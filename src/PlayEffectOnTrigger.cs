/*
 * Plays a sound effect whenever OnTrigger is called. With blockInputWhilePlaying set, further
 * triggers are ignored until the clip's reported duration has passed.
 */
using UnityEngine;

public class PlayEffectOnTrigger : MonoBehaviour
{
    public AudioId effectId;
    public bool blockInputWhilePlaying;

    bool _acceptingInput = true;
    
    public void OnTrigger()
    {
        if (!_acceptingInput) {
            return;
        }
        
        AudioService audioService = Singleton.Get<AudioService>();
        
        audioService.PlayEffect(effectId);

        if (blockInputWhilePlaying) {
            _acceptingInput = false;
            float duration = audioService.GetDuration(effectId, AudioLocalizationId.None);
            // Input comes back through a delayed callback, not when the clip actually ends.
            this.ExecuteDelayed(duration, () => _acceptingInput = true);
        }
    }
}
