/*
 * On a pointer press over this object, plays a randomly chosen one-shot Spine clip on track 0
 * together with its sound, skipping the clip when its id is null and the sound when it is
 * AudioId.None. Awake only logs a warning when no Collider2D is present, because the press needs a
 * collider for the event system's raycast to hit.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TouchAnimationTrigger : MonoBehaviour, IPointerDownHandler
{
    Collider2D _collider;
    public SkeletonAnimation skeletonAnimation;

    public List<AnimationSoundPair> animationSoundPairs;
    UnityEvent onTouchEvent;

    void Awake()
    {
        _collider = GetComponent<Collider2D>();

        if (_collider == null)
        {
            Debug.LogWarningFormat("[TouchTrigger] Collider2D missing on object {0}", gameObject.name);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Each press picks independently, so the same pair can repeat.
        int id = UnityEngine.Random.Range(0, animationSoundPairs.Count);
        
        String animation = animationSoundPairs[id].animationId;
        if (animation != null) {
            skeletonAnimation.state.SetAnimation(0, animation, false);
        }

        AudioId sound = animationSoundPairs[id].soundId;
        if (sound != AudioId.None) {
            AudioService.instance.PlayEffect(sound);
        }
    }

    [Serializable]
    public class AnimationSoundPair
    {
        public String animationId;
        public AudioId soundId;
    }
}
