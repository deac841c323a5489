// Plain engine stand-in (not Unity's code): the ears of the scene; there is no sound output, the volume is kept.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        /// <summary>
        /// The volume of all sound, 0 to 1; 1 after Engine.Reset.
        /// </summary>
        public static float volume { get; set; } = 1f;
    }
}
