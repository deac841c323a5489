// DOTween replacement (own code, written from the game's callers): tweens. A tween's position is
// the time since it was started, its delay included; a Tweener eases one value from where it was
// when the delay ended to its end value, a Sequence plays tweens and callbacks on a timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool autoKill = true;
        internal bool started;
        internal bool isComplete;
        internal float position;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        /// <summary>
        /// The delay and every loop; endless with loops -1.
        /// </summary>
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        /// <summary>
        /// Seconds played, loops included, the delay not; setting it jumps there at once.
        /// </summary>
        public float fullPosition
        {
            get { return Math.Max(0f, position - delay); }
            set { Goto(value + delay); }
        }

        /// <summary>
        /// Moves to a position and shows the values of that moment; at the end the tween is
        /// complete and OnComplete runs.
        /// </summary>
        internal void Goto(float to)
        {
            // Summed frame times fall a little short of an end: a hair before it counts as the end.
            to = FullDuration - to < 1e-4f ? FullDuration : Math.Max(0f, to);
            if (started && to == position)
            {
                return;
            }
            position = to;
            float elapsed = to - delay;
            if (elapsed < 0f)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            int loop = duration > 0f ? (int)((elapsed + 1e-4f) / duration) : 0;
            float inLoop = Math.Max(0f, elapsed - loop * duration);
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                inLoop = duration;
            }
            Render(inLoop, loop);
            if (to >= FullDuration && !isComplete)
            {
                isComplete = true;
                onComplete?.Invoke();
            }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Render(float inLoop, int loop);

        /// <summary>
        /// Back to the start values, for a restart.
        /// </summary>
        internal virtual void Rewind()
        {
            position = 0f;
            isComplete = false;
        }

        internal bool IsBackwards(int loop)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1;
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>
        /// Turns the tween around at once: the target jumps to the end value given and tweens back
        /// to the value it has now.
        /// </summary>
        public abstract Tweener From();

        internal abstract void Apply(float eased);

        internal override void Render(float inLoop, int loop)
        {
            float p = duration > 0f ? inLoop / duration : 1f;
            Apply(DOTween.Evaluate(ease, IsBackwards(loop) ? 1f - p : p));
        }

        internal override void Rewind()
        {
            if (started)
            {
                Apply(0f);
            }
            base.Rewind();
        }
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private T startValue;
        private T endValue;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        /// <summary>
        /// A destroyed target is left alone.
        /// </summary>
        internal override void Apply(float eased)
        {
            if (!(target is UnityEngine.Object obj) || obj != null)
            {
                setter(lerp(startValue, endValue, eased));
            }
        }

        public override Tweener From()
        {
            started = true;
            startValue = endValue;
            endValue = getter();
            setter(startValue);
            return this;
        }
    }

    /// <summary>
    /// Its items are tweens (taken out of the manager) and callbacks at their times. Going forward
    /// the items are shown in the order they were added, backward (yoyo) in reverse; a restarting
    /// loop first shows the end of the last one, then rewinds the items.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, object>> items = new List<KeyValuePair<float, object>>();
        private float previous = -1f;
        private int lastLoop;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new KeyValuePair<float, object>(duration, callback));
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, object>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override void Render(float inLoop, int loop)
        {
            if (loop != lastLoop)
            {
                Show(IsBackwards(lastLoop) ? 0f : duration);
                lastLoop = loop;
                if (loopType == LoopType.Restart)
                {
                    RewindItems();
                }
            }
            Show(IsBackwards(loop) ? duration - inLoop : inLoop);
        }

        private void Show(float local)
        {
            if (local >= previous)
            {
                foreach (var item in items)
                {
                    if (item.Value is Tween tween)
                    {
                        if (local >= item.Key)
                        {
                            tween.Goto(local - item.Key);
                        }
                    }
                    else if (previous < item.Key && item.Key <= local)
                    {
                        ((TweenCallback)item.Value)();
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (items[i].Value is Tween tween && previous >= items[i].Key)
                    {
                        tween.Goto(local - items[i].Key);
                    }
                }
            }
            previous = local;
        }

        private void RewindItems()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                (items[i].Value as Tween)?.Rewind();
            }
            previous = -1f;
        }

        internal override void Rewind()
        {
            RewindItems();
            lastLoop = 0;
            base.Rewind();
        }
    }
}
