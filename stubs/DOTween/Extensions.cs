// DOTween replacement (own code, written from the game's callers): the chained settings, the
// controls of a tween and the shortcuts that tween engine objects. The controls let a null or
// killed tween pass, as DOTween does.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// loops -1 repeats for ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// complete first jumps to the end (OnComplete runs); OnKill runs in both cases.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete && t.loops >= 0)
            {
                t.Goto(t.FullDuration);
            }
            if (t.active)
            {
                t.active = false;
                t.onKill?.Invoke();
            }
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
            {
                t.isPlaying = false;
            }
            return t;
        }

        /// <summary>
        /// Back to the start values and playing again; without the delay when includeDelay is false.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.Rewind();
            if (!includeDelay)
            {
                t.position = t.delay;
            }
            t.isPlaying = true;
        }

        /// <summary>
        /// A coroutine that ends when the tween completes or is killed.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            if (t == null || !t.active)
            {
                return null;
            }
            var runner = DOTween.Runner();
            return runner.StartCoroutine(runner.WaitFor(t));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, y => target.localPosition.y = y, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Fast: each euler angle turns the short way round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored here, since Fast is the only RotateMode this stub has.
            return Vector(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, false,
                (a, b, p) => new Vector3(a.x + Turn(a.x, b.x) * p, a.y + Turn(a.y, b.y) * p, a.z + Turn(a.z, b.z) * p));
        }

        /// <summary>
        /// Shakes the local position in its plane: vibrato shakes a second, each turning about
        /// half round plus up to randomness degrees, strength fading out to the end if fadeOut,
        /// where the position is back where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            int step = -1;
            float angle = UnityEngine.Random.Range(0f, 360f);
            var offset = Vector3.zero;
            // The offset stays in the x and y plane with z untouched, unlike DOTween's
            // DOShakePosition, which by default shakes along all three axes.
            return Vector(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration, snapping, (start, unused, p) =>
            {
                if (p <= 0f || p >= 1f)
                {
                    return start;
                }
                if ((int)(p * duration * vibrato) != step)
                {
                    step = (int)(p * duration * vibrato);
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float size = fadeOut ? strength * (1f - p) : strength;
                    offset = new Vector3((float)Math.Cos(angle * Math.PI / 180) * size, (float)Math.Sin(angle * Math.PI / 180) * size, 0f);
                }
                return start + offset;
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Float(target, () => target.orthographicSize, x => target.orthographicSize = x, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        /// <summary>
        /// Kills the running tweens made on this target.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            // Returns nothing here, while DOTween's DOKill returns how many tweens it killed;
            // tweens put into a Sequence have left the manager's list, so they are not reached.
            foreach (var tween in DOTween.Active())
            {
                if (ReferenceEquals(tween.target, target))
                {
                    tween.Kill(complete);
                }
            }
        }

        private static Tweener Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new TweenerCore<float>(target, getter, snapping ? x => setter((float)Math.Round(x)) : setter, endValue, duration, DOTween.Lerp));
        }

        private static Tweener Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping, Func<Vector3, Vector3, float, Vector3> lerp = null)
        {
            if (snapping)
            {
                var set = setter;
                setter = v => set(new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)));
            }
            return DOTween.Add(new TweenerCore<Vector3>(target, getter, setter, endValue, duration, lerp ?? ((a, b, p) => a + (b - a) * p)));
        }

        private static float Turn(float from, float to)
        {
            float turn = (to - from) % 360f;
            return turn > 180f ? turn - 360f : turn < -180f ? turn + 360f : turn;
        }

        private static Color WithAlpha(Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }
    }
}
