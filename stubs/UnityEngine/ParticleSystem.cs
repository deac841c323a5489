// Plain engine stand-in (not Unity's code): a particle system keeps whether it plays and emits; no particles exist.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// With no simulation a system never runs out: it is playing (and alive) from Play until Stop
    /// or a Simulate, while its object is active. A new system plays, as one that plays on awake
    /// (Unity's default) does. withChildren also acts on the systems below it in the hierarchy.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private bool playing = true;
        private bool emissionEnabled = true;

        public bool isPlaying => playing && gameObject.activeInHierarchy;

        /// <summary>
        /// Settings that write through to this system, as Unity's module structs do.
        /// </summary>
        public EmissionModule emission => new EmissionModule(this);

        public void Play(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        /// <summary>
        /// Removes the particles: there are none here, so it changes nothing.
        /// </summary>
        public void Clear(bool withChildren = true)
        {
        }

        /// <summary>
        /// Whether the system (or, withChildren, one below it) still plays.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            return Systems(withChildren).Any(system => system.isPlaying);
        }

        /// <summary>
        /// Fast-forwards to t seconds and leaves the systems paused, as in Unity; with no
        /// particles, only the pause remains. Play resumes them.
        /// </summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }
        }
    }
}
