/*
 * Runs an endless coroutine that plays a shuffled sequence of extra Spine clips over a looping
 * idle, each followed by the idle and a random pause. It also loops the idle's sound while the
 * component is enabled. StartIdle restarts the sequence from a fresh shuffle and StopIdle halts
 * it; Start calls StartIdle only when autostart is set. The animationState property is virtual, so
 * a subclass can drive a different skeleton renderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using Spine.Unity;
using UnityEngine;

public class SpineIdleAnimationController : MonoBehaviour
{
    protected virtual Spine.AnimationState animationState {
        get {
            return skeletonAnimation.AnimationState;
        }
    }
    
    public float timeMin = 6f;
    public float timeMax = 12f;
    
    public List<AnimationSoundPair> extraAnimations;
    public AnimationSoundPair idleAnimation;

    public SkeletonAnimation skeletonAnimation;

    public bool randomizeStart;

    public bool autostart;

    List<AnimationSoundPair> _animations;
    
    void Start()
    {
        if (autostart) {
            StartIdle();
        }
    }

    public void StartIdle() {
        // Stops any running sequence first, so repeated calls never run two loops at once.
        StopAllCoroutines();
        SetUpAnimations();
        StartCoroutine(RunAnimations());
    }

    public void StopIdle() {
        StopAllCoroutines();
    }
    
    void SetUpAnimations()
    {
        _animations = new List<AnimationSoundPair>(extraAnimations);
        _animations.Shuffle();
    }
    
    void OnEnable() {
        if (idleAnimation.soundId != AudioId.None) {
            AudioService.instance.PlayLoop(idleAnimation.soundId);
        }
    }

    void OnDisable() {
        if (idleAnimation.soundId != AudioId.None) {
            AudioService.instance.StopLoop(idleAnimation.soundId);
        }
    }

    IEnumerator RunAnimations()
    {
        if (randomizeStart) {
            // A random delay of 0 to timeMax seconds lets several characters started together fall
            // out of step.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, timeMax));
        }
        
        while (true)
        {
            // extraAnimations must hold at least one pair. The queue is reshuffled whenever it
            // runs dry.
            if (_animations.Count == 0)
            {
                SetUpAnimations();
            }

            AnimationSoundPair animation = _animations[0];
            _animations.RemoveAt(0);

            animationState.SetAnimation(0, animation.animationId, false);
            animationState.AddAnimation(0, idleAnimation.animationId, true, 0f);
            
            float duration = animationState.Data.skeletonData.FindAnimation(animation.animationId).Duration;
            
            if (animation.soundId != AudioId.None)
            {
                AudioService.instance.PlayEffect(animation.soundId);
            }

            yield return new WaitForSeconds(duration + UnityEngine.Random.Range(timeMin, timeMax));
        }
    }

    [Serializable]
    public class AnimationSoundPair
    {
        public String animationId;
        public AudioId soundId;
    }
}
