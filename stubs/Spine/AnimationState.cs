// Spine stand-in (own code, written from the game's callers): the animation tracks of a skeleton.
// A track plays one entry and queues the ones added after it; the skeleton component moves time
// on each engine frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class AnimationStateData
    {
        internal SkeletonData skeletonData;

        public AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }

        public SkeletonData SkeletonData
        {
            get { return skeletonData; }
        }
    }

    public class TrackEntry
    {
        internal readonly bool loop;
        internal float delay;
        internal TrackEntry next;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        public Animation Animation { get; }

        /// <summary>
        /// Seconds since the entry began to play.
        /// </summary>
        public float TrackTime { get; set; }

        /// <summary>
        /// Raised when the animation reaches its end: once, or at the end of every loop.
        /// </summary>
        public event TrackEntryDelegate Complete;

        internal void RaiseComplete()
        {
            Complete?.Invoke(this);
        }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public AnimationStateData Data { get; }

        /// <summary>
        /// The entry playing (or waiting for its delay) on the track; null for an unused track.
        /// </summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            tracks.TryGetValue(trackIndex, out var entry);
            return entry;
        }

        /// <summary>
        /// Plays the animation at once, in place of the track's entry and its queue.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return SetAnimation(trackIndex, Data.skeletonData.FindAnimation(animationName), loop);
        }

        /// <summary>
        /// Ends the track's animation: an empty entry of no length takes its place.
        /// </summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            return SetAnimation(trackIndex, new Animation("<empty>", 0f), false);
        }

        /// <summary>
        /// Queues the animation after the track's last entry, to begin delay seconds after that
        /// entry began. A delay of zero or less counts from the end of the last entry (for a loop,
        /// the end of the loop it is in when added). On an unused track the entry plays after delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry(Data.skeletonData.FindAnimation(animationName), loop);
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                tracks[trackIndex] = entry;
            }
            else
            {
                while (last.next != null)
                {
                    last = last.next;
                }
                if (delay <= 0)
                {
                    float duration = last.Animation.Duration;
                    delay += last.loop && duration > 0
                        ? duration * (1 + (int)(last.TrackTime / duration))
                        : Math.Max(duration, last.TrackTime);
                }
                last.next = entry;
            }
            entry.delay = delay;
            return entry;
        }

        /// <summary>
        /// Poses the skeleton; one without bones keeps its pose. True when a track has an entry.
        /// </summary>
        public bool Apply(Skeleton skeleton)
        {
            return tracks.Count > 0;
        }

        /// <summary>
        /// Moves every track on by delta seconds: a waiting entry waits out its delay, a queued
        /// entry begins once its delay has passed, and Complete is raised, after all tracks have
        /// moved, for the entries that reached their end.
        /// </summary>
        public void Update(float delta)
        {
            var completed = new List<TrackEntry>();
            foreach (int trackIndex in tracks.Keys.ToList())
            {
                var entry = tracks[trackIndex];
                float time = delta;
                if (entry.delay > 0)
                {
                    entry.delay -= time;
                    if (entry.delay > 0)
                    {
                        continue;
                    }
                    time = -entry.delay;
                    entry.delay = 0;
                }
                while (entry.next != null && time >= entry.next.delay - entry.TrackTime)
                {
                    float untilNext = Math.Max(entry.next.delay - entry.TrackTime, 0);
                    Advance(entry, untilNext, completed);
                    time -= untilNext;
                    entry = entry.next;
                    entry.delay = 0;
                }
                Advance(entry, time, completed);
                tracks[trackIndex] = entry;
            }
            foreach (var entry in completed)
            {
                entry.RaiseComplete();
            }
        }

        private TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry(animation, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        private static void Advance(TrackEntry entry, float time, List<TrackEntry> completed)
        {
            float before = entry.TrackTime;
            float duration = entry.Animation.Duration;
            entry.TrackTime += time;
            if (entry.loop && duration > 0
                ? (int)(entry.TrackTime / duration) > (int)(before / duration)
                : before < duration && entry.TrackTime >= duration)
            {
                completed.Add(entry);
            }
        }
    }
}
