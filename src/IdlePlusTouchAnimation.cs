/*
 * Keeps a Spine character in a looping idle, plays extra idle clips on a random timer from Update,
 * and plays one trigger clip per touch. Setup queues one randomly chosen pair from each trigger
 * group, in shuffled group order. Each touch pops the head of that queue, and PlayAnimation plays
 * it, queues the idle behind it and, after the clip's duration, rearms the idle timer and calls
 * ContinueAfterAnimation. _acceptingInput blocks touches for that whole span, and _shouldIdle
 * keeps Update from starting an extra clip over a trigger clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class IdlePlusTouchAnimation : MonoBehaviour
{
    /// <summary>
    /// Initializes the skeleton on first use if its AnimationState is still null, so Setup can set
    /// animations from Awake.
    /// </summary>
    protected virtual Spine.AnimationState animationState {
        get {
            if (skeletonAnimation.AnimationState == null) {
                skeletonAnimation.Initialize(false);
            }

            return skeletonAnimation.AnimationState;
        }
    }

    public AnimationSoundPair idleAnimation;
    public List<AnimationSoundPair> extraAnimations;
    /// <summary>
    /// Each entry is one group of alternatives, and a touch cycle plays one pair from each group,
    /// so three groups give three touches before the queue refills.
    /// </summary>
    public List<Animations> triggerAnimation;

    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    List<AnimationSoundPair> _triggerAnimationIds = new List<AnimationSoundPair>();

    List<AnimationSoundPair> _shuffledExtraAnimations;
    
    bool _acceptingInput;
    
    bool _shouldIdle;
    float _idleTimer;
    public float timeMin = 6f;
    public float timeMax = 12f;

    void Awake()
    {
        SetUpExtraIdleAnimations();
        Setup();
    }

    /// <summary>
    /// Appends to _triggerAnimationIds, so it is only called again once the queue is empty. The 1
    /// second timer makes the first extra idle clip follow soon after.
    /// </summary>
    void Setup() {
        List<Animations> shuffled = new List<Animations>(triggerAnimation);
        shuffled.Shuffle();
        foreach (Animations animations in shuffled) {
            _triggerAnimationIds.Add(animations.animations[UnityEngine.Random.Range(0, animations.animations.Count)]);
        }

        _acceptingInput = true;
        
        StartIdleAnimation(1);
    }

    void SetUpExtraIdleAnimations()
    {
        _shuffledExtraAnimations = new List<AnimationSoundPair>(extraAnimations);
        _shuffledExtraAnimations.Shuffle();
    }

    public void OnCharacterTouched()
    {
        if (!_acceptingInput) {
            return;
        }

        _acceptingInput = false;
        
        if (_triggerAnimationIds.Count > 0) {
            AnimationSoundPair animation = _triggerAnimationIds[0];
            _triggerAnimationIds.RemoveAt(0);
            PlayAnimation(animation, ContinueAfterAnimation);
        }
    }

    void ContinueAfterAnimation() {
        if (_triggerAnimationIds.Count == 0) {
            Setup();
        }
        
        _acceptingInput = true;
    }
    
    public void PlayAnimation(AnimationSoundPair animationAudioPair, Action onAnimationFinished) {
        _shouldIdle = false;
        
        animationState.SetAnimation(0, animationAudioPair.animationId, false);
        // The idle is queued with zero delay behind the one-shot clip, so the skeleton falls back
        // to idle on its own when the clip ends.
        animationState.AddAnimation(0, idleAnimation.animationId, true, 0);
        float animationDuration = animationState.Data.skeletonData.FindAnimation(animationAudioPair.animationId).Duration;

        StartCoroutine(WaitThenCall(animationDuration, delegate {
            // This runs before onAnimationFinished. When that callback refills the queue through
            // Setup, Setup's StartIdleAnimation(1) overrides this random timer.
            StartIdleAnimation(UnityEngine.Random.Range(timeMin, timeMax));
            onAnimationFinished();
        }));
        TriggerSound(animationAudioPair.soundId);
    }
    
    void StartIdleAnimation(float timeToNextYawn) {
        animationState.SetAnimation(0, idleAnimation.animationId, true);
        _idleTimer = timeToNextYawn;
        _shouldIdle = true;
    }

    static void TriggerSound(AudioId id)
    {
        if (id != AudioId.None)
        {
            AudioService.instance.PlayEffect(id);
        }
    }

    void Update()
    {        
        if (_shouldIdle)
        {
            _idleTimer -= Time.deltaTime;
            if (_idleTimer <= 0f)
            {
                float animationTime = 0;

                if (extraAnimations.Count > 0) {
                    if (_shuffledExtraAnimations.Count == 0) {
                        SetUpExtraIdleAnimations();
                    }

                    AnimationSoundPair animation = _shuffledExtraAnimations[0];
                    _shuffledExtraAnimations.RemoveAt(0);
                    animationState.SetAnimation(0, animation.animationId, false);
                    animationState.AddAnimation(0, idleAnimation.animationId, true, 0f);
                    
                    animationTime = skeletonAnimation.state.Data.skeletonData.FindAnimation(animation.animationId).Duration;
                
                    if (animation.soundId != AudioId.None)
                    {
                        AudioService.instance.PlayEffect(animation.soundId);
                    }
                }
                // With no extra clips, animationTime stays 0. Example: a 2 second clip with
                // timeMin 6 and timeMax 12 schedules the next extra clip 8 to 14 seconds later.
                _idleTimer = animationTime + UnityEngine.Random.Range(timeMin, timeMax);
            }
        }
    }
    
    IEnumerator WaitThenCall(float duration, Action onAnimationFinished) {
        yield return new WaitForSeconds(duration);
        onAnimationFinished();
    }

    [Serializable]
    public class AnimationSoundPair
    {
        public String animationId;
        public AudioId soundId;
    }

    [Serializable]
    public class Animations {
        public List<AnimationSoundPair> animations;
    }
}
