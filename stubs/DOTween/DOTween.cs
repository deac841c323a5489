// DOTween replacement (own code, written from the game's callers): the tween manager. Tweens
// advance on the engine's frames by Time.deltaTime, ticked by a hidden runner object that is made
// anew (dropping the old tweens) once the engine has destroyed it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// RotateMode has only Fast here; DOTween also offers FastBeyond360, WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast
    }

    /// <summary>
    /// Only these eases exist here, a small part of DOTween's list, which also has the elastic,
    /// bounce and expo kinds, among others.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            // Takes Func and Action here, where DOTween's To takes its own getter and setter
            // delegate types; the tween gets no target, so DOKill on a component never reaches it.
            return Add(new TweenerCore<float>(null, getter, setter, endValue, duration, Lerp));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Runner();
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static IEnumerable<Tween> Active()
        {
            return tweens.FindAll(t => t.active);
        }

        internal static TweenRunner Runner()
        {
            if (runner == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            return runner;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.active || !tween.isPlaying)
                {
                    continue;
                }
                if (tween.target is UnityEngine.Object obj && obj == null)
                {
                    tween.active = false;
                    continue;
                }
                try
                {
                    tween.Goto(tween.position + deltaTime);
                }
                catch (Exception ex)
                {
                    // As DOTween's safe mode does: a failing tween (a null target, say) is dropped
                    // and the other tweens go on.
                    Debug.LogException(ex);
                    tween.active = false;
                    continue;
                }
                if (tween.isComplete)
                {
                    tween.isPlaying = false;
                    if (tween.autoKill)
                    {
                        tween.Kill();
                    }
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static float Evaluate(Ease ease, float p)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine:
                    return (1f - (float)Math.Cos(p * Math.PI)) / 2f;
                case Ease.InQuad:
                    return p * p;
                case Ease.OutQuad:
                    return p * (2f - p);
                case Ease.InOutQuad:
                    return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
                case Ease.InCubic:
                    return p * p * p;
                case Ease.OutCubic:
                    return (p - 1f) * (p - 1f) * (p - 1f) + 1f;
                case Ease.InOutCubic:
                    return p < 0.5f ? 4f * p * p * p : (p - 1f) * (2f * p - 2f) * (2f * p - 2f) + 1f;
                case Ease.InBack:
                    return p * p * ((s + 1f) * p - s);
                case Ease.OutBack:
                    return (p - 1f) * (p - 1f) * ((s + 1f) * (p - 1f) + s) + 1f;
                default:
                    return p;
            }
        }
    }

    /// <summary>
    /// Ticks the tweens every frame; WaitForCompletion's coroutines run on it.
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        internal IEnumerator WaitFor(Tween tween)
        {
            while (tween.active && !tween.isComplete)
            {
                yield return null;
            }
        }
    }
}
