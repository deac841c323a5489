// Spine stand-in (own code, written from the game's callers): the data of a blank placeholder
// skeleton, its skins and animations, together with Skin and Animation.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// The art is not here, so the skeleton has no list of names: every skin and animation name
    /// is found. A skin name gives the same Skin each time; every animation is animationDuration
    /// seconds long.
    /// </summary>
    public class SkeletonData
    {
        /// <summary>
        /// The length of every animation, in seconds; the host may set it.
        /// </summary>
        public float animationDuration = 1f;

        private readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public Skin FindSkin(string skinName)
        {
            if (!skins.TryGetValue(skinName, out var skin))
            {
                skin = new Skin(skinName);
                skins[skinName] = skin;
            }
            return skin;
        }

        public Animation FindAnimation(string animationName)
        {
            return new Animation(animationName, animationDuration);
        }
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// The attachments by slot and name; a placeholder skin starts with none.
        /// </summary>
        public Dictionary<string, object> Attachments { get; } = new Dictionary<string, object>();
    }

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        public float Duration { get; }
    }
}
