/*
 * Controls a single chaser through a 2D rigidbody and a Spine skeleton. Awake creates the skeleton
 * controller; SetUpAnimation then applies a skin and starts the looping run at a random frame so
 * that members don't move in step. Jump and MoveTo only set flags, which FixedUpdate turns into
 * forces. Stumble switches to kinematic scrolling in LateUpdate until the member is 40 units out,
 * and Catch runs it to x 0, plays the catch animation and then freezes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody2D))]
public class MobMember : MonoBehaviour
{
    private const string ANIMATION_ID_RUN = "run";
    private const string ANIMATION_ID_JUMP = "jump";
    private const string ANIMATION_ID_STUMBLE = "stumble";
    private const string ANIMATION_ID_CATCH = "catch";
    private const float DISTANCE_OFF_SCREEN = 40;
    private const float DURATION_JUMP = 1.0f;

    /// <summary>
    /// The empty default delegate means invoking with no subscribers does nothing instead of
    /// throwing.
    /// </summary>
    public event Action<MobMember > onCollideWithObstacle = delegate {};
    public SkeletonAnimation skeletonAnimation;
    public CharacterSpineSkeletonController spineAnimationDataPrefab;
    public GameObject HitParticlePrefab;

    private CharacterSpineSkeletonController _spineAnimationData;
    private Rigidbody2D _rigidBody;

    public float jumpForce = 5000;

    private bool _shouldJump;
    private bool _shouldScrollOffScreen;
    private float _scrollingSpeed;

    private float _maxSpeed = 2.0f;
    private float _moveForce = 300.0f;
    private bool _shouldMove;
    private float _targetX;

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        
        // Returns early if the skeleton controller already exists.
        if (_spineAnimationData != null) { return; }
        _spineAnimationData = Instantiate(spineAnimationDataPrefab, transform).GetComponent<CharacterSpineSkeletonController>();
        _spineAnimationData.gameObject.SetActive(true);
    }

    public void SetUpAnimation(CharacterSkinData data)
    {
        // Must run after Awake, which creates _spineAnimationData.
        skeletonAnimation = _spineAnimationData.SetSkeleton(data.id.GetAtlasTypeId());
        skeletonAnimation.Initialize(false);
        
        skeletonAnimation.skeleton.SetCharacterSkin(data);
        
        skeletonAnimation.state.SetAnimation(0, ANIMATION_ID_RUN, true);
        
        RandomizeAnimationStart();
    }
    
    private void RandomizeAnimationStart()
    {
        var state = skeletonAnimation.AnimationState;
        var trackEntry = state.GetCurrent(0);
        // E.g. a 0.8 s run loop and a random 0.5 start it at 0.4 s.
        trackEntry.TrackTime = trackEntry.Animation.Duration * UnityEngine.Random.Range(0f, 1f);
    }

    public void Jump()
    {
        _shouldJump = true;
    }

    public void MoveTo(float targetX)
    {        
        _targetX = targetX;
        _shouldMove = true;
        // Lifts the Y freeze that arrival sets, keeping only rotation frozen while moving.
        _rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

    public void Catch()
    {
        StartCoroutine(RunCatch());
    }

    IEnumerator RunCatch()
    {
        // Raises the speed limit for the catch run; the wait is the distance to x 0 at that speed,
        // e.g. x -15 gives 1.5 s.
        _maxSpeed = 10;
        MoveTo(0);
        yield return new WaitForSeconds(Mathf.Abs(transform.position.x / _maxSpeed));
        skeletonAnimation.state.SetAnimation(0, ANIMATION_ID_CATCH, false);
        var duration = skeletonAnimation.state.Data.skeletonData.FindAnimation(ANIMATION_ID_CATCH).Duration;
        yield return new WaitForSeconds(duration);
        // After the catch animation the body stops and its collider is turned off, so it no longer
        // reacts to physics.
        _rigidBody.isKinematic = true;
        _rigidBody.velocity = Vector2.zero;
        GetComponent<CapsuleCollider2D>().enabled = false;
    }

    public void AnimateCollision()
    {
        skeletonAnimation.state.SetAnimation(0, ANIMATION_ID_STUMBLE, false);
        AudioService.instance.PlayEffect(AudioId.PoliceStumble);
    }

    public void Stumble(float runningSpeed)
    {
        // Physics is switched off so that LateUpdate moves the member directly.
        _rigidBody.isKinematic = true;
        _rigidBody.velocity = Vector2.zero;
        GetComponent<CapsuleCollider2D>().enabled = false;
        _shouldScrollOffScreen = true;
        _scrollingSpeed = runningSpeed;
        var particleSystemObject = Instantiate(HitParticlePrefab, transform);
        particleSystemObject.transform.localPosition = Vector3.zero;
    }

    void LateUpdate()
    {
        if (!_shouldScrollOffScreen) { return; }
        var position = transform.localPosition;
        // At speed -10 a member at local x -5 passes -40 after 3.5 s and is then deactivated.
        position.x += Time.deltaTime * _scrollingSpeed;
        transform.localPosition = position;
        if (Mathf.Abs(position.x) > DISTANCE_OFF_SCREEN)
        {
            _shouldScrollOffScreen = false;
            gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (_shouldJump)
        {
            // A jump takes the whole physics step, skipping movement; the run loop is queued to
            // start after 1 s.
            _rigidBody.AddForce(new Vector2(0, jumpForce));
            skeletonAnimation.state.SetAnimation(0, ANIMATION_ID_JUMP, false);
            skeletonAnimation.state.AddAnimation(0, ANIMATION_ID_RUN, true, DURATION_JUMP);
            _shouldJump = false;
            return;
        }

        if (!_shouldMove) { return; }
        if (_rigidBody.velocity.x < _maxSpeed)
        {
            // Force is only ever applied to the right, so MoveTo targets are expected to lie to
            // the right.
            _rigidBody.AddForce(Vector2.right * _moveForce);
        }

        // Clamps horizontal speed to _maxSpeed in either direction.
        if (Mathf.Abs(_rigidBody.velocity.x) > _maxSpeed)
        {
            _rigidBody.velocity = new Vector2(Mathf.Sign(_rigidBody.velocity.x) * _maxSpeed,
                _rigidBody.velocity.y);
        }

        // On passing the target, horizontal velocity is zeroed and Y is frozen as well.
        if (transform.position.x > _targetX)
        {
            _rigidBody.velocity = new Vector2(0, _rigidBody.velocity.y);
            _shouldMove = false;
            _rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation |
                                 RigidbodyConstraints2D.FreezePositionY;
        }
    }
        
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders carrying a ChaseObstacle are reported.
        if (collision.gameObject.GetComponent<ChaseObstacle>() != null)
        {
            onCollideWithObstacle(this);
        }
    }
}
