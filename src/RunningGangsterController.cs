/*
 * Moves the fleeing character with physics. After StartChase it keeps picking random targets
 * within 1.5 units of a centre point and pushes toward each one. Meanwhile a tween slides that
 * centre from 11 to 3 over the given duration, then turns the character around into a shocked
 * loop. Obstacles reaching its forward trigger make it jump, at most once per half second.
 */
using System;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody2D))]
public class RunningGangsterController : GangsterController
{
    public float jumpForce = 5000;

    private Rigidbody2D _rigidBody;
    private bool _shouldJump;

    private bool _shouldMove;
    private bool _canJump;

    private float _maxSpeed = 1.0f;
    private float _moveForce = 200.0f;

    private float _targetX;
    private float _centerX = 11;
    private Vector2 _movementDirectionVector;

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        _canJump = true;
    }

    public override void Setup(GangsterData data)
    {
        base.Setup(data);

        skeletonAnimation.state.SetAnimation(0, "lootrun", true);
        skeletonAnimation.skeleton.flipX = true;
    }

    public void StartChase(float duration)
    {
        UpdateTargetPosition();
        _shouldMove = true;
        // The centre tweens linearly from its current value to 3, so targets drift left as the
        // chase runs.
        DOTween.To(() => _centerX, x => _centerX = x, 3, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                skeletonAnimation.skeleton.flipX = false;
                skeletonAnimation.state.SetAnimation(0, "lootshock", true);
            });
    }

    private void UpdateTargetPosition()
    {
        // E.g. with the centre at 11, the target falls between 9.5 and 12.5.
        _targetX = UnityEngine.Random.Range(-1.5f + _centerX, 1.5f + _centerX);
        // The direction is fixed when the target is picked; FixedUpdate picks a new target once it
        // is passed.
        _movementDirectionVector = transform.position.x < _targetX ? Vector2.right : Vector2.left;
    }

    public void Jump()
    {
        if (!_canJump) { return; }
        _canJump = false;
        _shouldJump = true;
        // Jumping is allowed again 0.5 s later.
        this.ExecuteDelayed(.5f, () => _canJump = true);
    }

    public void OnForwardTrigger(Collider2D collider)
    {
        if (collider.gameObject.GetComponent<ChaseObstacle>() != null)
        {
            Jump();
            return;
        }
    }

    public void TriggerParticleBurst()
    {
        // Inactive children are searched too; nothing happens if none is found.
        var burst = skeletonAnimation.GetComponentInChildren<GangsterBurstParticleSystem>(true);
        if (burst != null) { burst.RunBurst(); }
    }

    void FixedUpdate()
    {
        if (_shouldJump)
        {
            _rigidBody.AddForce(new Vector2(0, jumpForce));
            skeletonAnimation.state.SetAnimation(0, "lootjump", false);
            skeletonAnimation.state.AddAnimation(0, "lootrun", true, 1f);
            _shouldJump = false;
            return;
        }

        if (!_shouldMove) { return; }
        // The signed check adds force whenever x velocity is below 1, including any leftward
        // speed; the clamp below limits the size either way.
        if (_rigidBody.velocity.x < _maxSpeed)
        {
            _rigidBody.AddForce(_movementDirectionVector * _moveForce);
        }

        if (Mathf.Abs(_rigidBody.velocity.x) > _maxSpeed)
        {
            _rigidBody.velocity = new Vector2(Mathf.Sign(_rigidBody.velocity.x) * _maxSpeed,
                _rigidBody.velocity.y);
        }

        // Passing the target in the current direction triggers a new random target and direction.
        if (_movementDirectionVector == Vector2.right && transform.position.x > _targetX
            || _movementDirectionVector == Vector2.left && transform.position.x < _targetX)
        {
            UpdateTargetPosition();
        }
    }    
}
