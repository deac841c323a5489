// Plain engine stand-in (not Unity's code): sound. There is no sound output here; a source keeps
// what it was told to play, and a clip only knows its length.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// The last clip given to PlayOneShot.
        /// </summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            lastOneShot = oneShot;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
