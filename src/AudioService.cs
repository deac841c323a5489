/*
 * Wraps one AudioServiceComponent on a new GameObject and gates playback with two switches:
 * effects, loops and clips need effectsActive, and background music needs musicActive. Setup must
 * run before any play call, because those calls use the component directly. The stop, duration and
 * library methods instead check for the component and do nothing when it is missing. Setup also
 * publishes this object through the static instance.
 */
using UnityEngine;

public class AudioService
{
    private static AudioService _instance;
    private bool _effectsActive;
    private bool _musicActive;

    private AudioServiceComponent _audioServiceComponent;

    public static AudioService instance { get { return _instance; } }

    public bool effectsActive
    {
        get { return _effectsActive; }
        // Any assignment, true or false, stops all running loops.
        set
        {
            _effectsActive = value;
            StopAllLoops();
        }
    }

    public bool musicActive
    {
        get { return _musicActive; }
        // Any assignment stops the background music, so after music is turned back on a later
        // PlayMusic call is needed to hear it.
        set
        {
            _musicActive = value;
            StopMusic();
        }
    }

    public void Setup()
    {
        // Only the first call creates the component and turns both flags on; later calls keep the
        // current flags and only refresh instance.
        if (_audioServiceComponent == null)
        {
            var go = new GameObject();
            go.name = "Audio Service";
            _audioServiceComponent = go.AddComponent<AudioServiceComponent>();
            _effectsActive = true;
            _musicActive = true;
        }

        _instance = this;
    }

    public void PlayLocalizedEffect(AudioId id, AudioLocalizationId localization)
    {
        if (_effectsActive)
        {
            _audioServiceComponent.Play(id, localization);
        }
    }

    public void PlayEffect(AudioId id)
    {
        if (_effectsActive)
        {
            _audioServiceComponent.Play(id, AudioLocalizationId.None);
        }
    }

    /// <summary>
    /// Not gated by effectsActive, so it cancels effects even while effects are switched off.
    /// </summary>
    public void CancelAllEffects()
    {
        _audioServiceComponent.Stop();
    }

    public void PlayMusic(AudioId id)
    {
        if (_musicActive)
        {
            _audioServiceComponent.SetBackground(id);
        }
    }

    public void PlayLoop(AudioId id)
    {
        if (_effectsActive)
        {
            _audioServiceComponent.PlayLoop(id);
        }
    }

    public void StopLoop(AudioId id)
    {
        if (_audioServiceComponent != null)
        {
            _audioServiceComponent.StopLoop(id);
        }
    }

    public void StopAllLoops()
    {
        if (_audioServiceComponent != null)
        {
            _audioServiceComponent.StopAllLoops();
        }
    }

    public void PlayClip(AudioClip clip, float volume)
    {
        if (_effectsActive)
        {
            _audioServiceComponent.Play(clip, volume);
        }
    }

    public void StopMusic()
    {
        if (_audioServiceComponent != null)
        {
            _audioServiceComponent.StopBackground();
        }
    }

    // Special Cases
    public float GetDuration(AudioId id, AudioLocalizationId localization)
    {
        if (_audioServiceComponent != null)
        {
            return _audioServiceComponent.GetDuration(id, localization);
        }
        // With no component the duration is reported as zero.
        return 0f;
    }

    public void AddItems(AudioLibrary library)
    {
        if (_audioServiceComponent != null)
        {
            _audioServiceComponent.AddItems(library);
        }
    }

    public void RemoveItems(AudioLibrary library)
    {
        if (_audioServiceComponent != null)
        {
            _audioServiceComponent.RemoveItems(library);
        }
    }
}
