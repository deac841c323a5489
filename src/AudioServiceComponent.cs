/*
 * Awake must run before any other method, because every playback path uses the library and sources
 * it creates. FindItem feeds Play, SetBackground, PlayLoop and GetDuration. When no entry matches,
 * it logs a warning, and those methods then do nothing or return zero. The service keeps three
 * kinds of state: one effects source, one looping music source with the id it was started for, and
 * a map from each loop id to the extra source added for it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds on AudioSources of its own object: one-shot effects, one background track and one
/// source per running loop. Clips are looked up in its AudioLibrary, which starts as a copy of the
/// "AudioLibrary" prefab in Resources and takes the items of libraries added later.
/// </summary>
public class AudioServiceComponent : MonoBehaviour
{
    private const string LIBRARY_PATH = "AudioLibrary";

    private AudioLibrary _library;
    private AudioSource _effects;
    private AudioSource _music;
    private AudioId _currentBackground = AudioId.None;
    private readonly Dictionary<AudioId, AudioSource> _loops = new Dictionary<AudioId, AudioSource>();

    private void Awake()
    {
        var prefab = Resources.Load(LIBRARY_PATH) as GameObject;
        // The prefab copy is parented under this object, so it lives and dies with the service.
        _library = prefab != null
            ? Instantiate(prefab, transform).GetComponent<AudioLibrary>()
            : gameObject.AddComponent<AudioLibrary>();
        _effects = gameObject.AddComponent<AudioSource>();
        _music = gameObject.AddComponent<AudioSource>();
        _music.loop = true;
    }

    /// <summary>
    /// The entry for the localization, else any entry with the id.
    /// </summary>
    private AudioLibrary.Item FindItem(AudioId id, AudioLocalizationId localization)
    {
        // The second Find runs only when the first finds nothing, so a missing localization falls
        // back to the first entry with that id, whatever its localization.
        var item = _library.items.Find(obj => obj.id == id && obj.localization == localization)
                   ?? _library.items.Find(obj => obj.id == id);
        if (item == null)
        {
            Debug.LogWarningFormat("[AudioServiceComponent] No clip for id={0}", id);
        }
        return item;
    }

    public void Play(AudioId id, AudioLocalizationId localization)
    {
        var item = FindItem(id, localization);
        if (item != null)
        {
            _effects.PlayOneShot(item.clip, item.volume);
        }
    }

    public void Play(AudioClip clip, float volume)
    {
        _effects.PlayOneShot(clip, volume);
    }

    public void Stop()
    {
        _effects.Stop();
    }

    /// <summary>
    /// The track already playing goes on without restarting.
    /// </summary>
    public void SetBackground(AudioId id)
    {
        // Checking isPlaying as well means a track with the same id that has stopped is started
        // again instead of skipped.
        if (id == _currentBackground && _music.isPlaying)
        {
            return;
        }

        var item = FindItem(id, AudioLocalizationId.None);
        if (item != null)
        {
            _music.clip = item.clip;
            _music.volume = item.volume;
            _music.Play();
            // The id is recorded only after a successful start, so an unknown id leaves the
            // previous track and its id in place.
            _currentBackground = id;
        }
    }

    public void StopBackground()
    {
        _music.Stop();
        _currentBackground = AudioId.None;
    }

    public void PlayLoop(AudioId id)
    {
        // A repeat call for an id that is already looping is ignored, so each id owns at most one
        // extra source.
        if (_loops.ContainsKey(id))
        {
            return;
        }

        var item = FindItem(id, AudioLocalizationId.None);
        if (item != null)
        {
            var source = gameObject.AddComponent<AudioSource>();
            source.clip = item.clip;
            source.volume = item.volume;
            source.loop = true;
            source.Play();
            _loops[id] = source;
        }
    }

    public void StopLoop(AudioId id)
    {
        if (_loops.TryGetValue(id, out var source))
        {
            source.Stop();
            // Destroying the source matters: each PlayLoop added a new AudioSource component, and
            // only this removes it.
            Destroy(source);
            _loops.Remove(id);
        }
    }

    public void StopAllLoops()
    {
        // The keys are copied first because StopLoop removes entries from _loops, and removing
        // them while enumerating the dictionary itself would throw.
        foreach (var id in new List<AudioId>(_loops.Keys))
        {
            StopLoop(id);
        }
    }

    public float GetDuration(AudioId id, AudioLocalizationId localization)
    {
        var item = FindItem(id, localization);
        // Zero stands for both an unknown id and an entry without a clip.
        return item != null && item.clip != null ? item.clip.length : 0f;
    }

    public void AddItems(AudioLibrary library)
    {
        _library.AddItems(library);
    }

    public void RemoveItems(AudioLibrary library)
    {
        _library.RemoveItems(library);
    }
}
