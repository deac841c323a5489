// DOTween replacement (own code, written from the game's callers): the tween component placed in
// scenes. Its inspector settings make one tween when it wakes: a move, local move or scale of its
// transform to endValueV3, or a fade (of its CanvasGroup, else UI graphic, else sprite) to
// endValueFloat.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            Move,
            LocalMove,
            Scale,
            Fade
        }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public string id = string.Empty;
        public bool autoPlay = true;
        public bool autoKill = true;

        [NonSerialized]
        public Tween tween;

        private void Awake()
        {
            tween = Create().SetEase(easeType).SetLoops(loops, loopType).SetDelay(delay);
            tween.autoKill = autoKill;
            if (!autoPlay)
            {
                tween.Pause();
            }
        }

        private Tweener Create()
        {
            switch (animationType)
            {
                case AnimationType.Move:
                    return transform.DOMove(endValueV3, duration);
                case AnimationType.LocalMove:
                    return transform.DOLocalMove(endValueV3, duration);
                case AnimationType.Scale:
                    return transform.DOScale(endValueV3, duration);
            }
            var group = GetComponent<CanvasGroup>();
            if (group != null)
            {
                return group.DOFade(endValueFloat, duration);
            }
            var graphic = GetComponent<Graphic>();
            return graphic != null ? graphic.DOFade(endValueFloat, duration) : GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration);
        }

        public void DORestart()
        {
            tween.Restart();
        }

        /// <summary>
        /// Plays the tweens of this object's animations that have the id.
        /// </summary>
        public void DOPlayById(string id)
        {
            foreach (var animation in GetComponents<DOTweenAnimation>())
            {
                if (animation.id == id)
                {
                    animation.tween.Play();
                }
            }
        }
    }
}
