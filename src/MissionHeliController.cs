/*
 * Moves a mission helicopter along x at a tweened speed while easing its height toward a touch
 * target clamped between two limits, with a looping hover bob on an inner container. Touch presses
 * and releases switch between slow and fast flight, but only in the Flying state. Stopping at a
 * mission eases speed and tilt to zero, plays the landing animation, then moves the container onto
 * the mission position. Speed, tilt and camera offset each keep one live tween, which is killed
 * before a new one starts, and Update applies the current speed every frame while _isMoving is
 * set.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class MissionHeliController : MissionVehicleController
{
    public enum State
    {
        None,
        Flying,
        MovingToMissionPosition,
        Mission,
        Celebrating
    }

    private const float CHANGE_CAMERA_OFFSET_DURATION = 2f;
    private const float CHANGE_SPEED_DURATION = 1.5f;
    private const float STOP_FAST_DURATION = 1f;

    private const float Y_MOVEMENT_SPEED = 1f;

    /// <summary>
    /// Speeds are negative, so Update moves the container toward lower x; MoveToMissionPosition
    /// divides by speedFast to scale its stop time.
    /// </summary>
    public float speedSlow = -4f;
    public float speedFast = -8f;

    public float cameraOffsetSlow = -6f;
    public float hooverDistance = 2f;
    public float cameraOffsetFast;

    public HeliSpineController spine;

    public GameObject container;
    public GameObject hooverContainer;

    public GameObject touchTrigger;

    public ObjectFollower objectFollower;
    public CharacterMovementPosition movementLimitTop;
    public CharacterMovementPosition movementLimitBottom;

    public TouchFollower touchFollower;

    public CharacterMovementPosition missionPosition;

    private State _state;
    private Sequence _hoverSequence;

    private Tween _rotationTween;
    private Tween _speedTween;
    private Tween _cameraOffsetTween;

    private float _currentSpeed;
    private bool _isMoving;

    public override bool acceptingTouchInput { set { touchTrigger.SetActive(value); } }

    void Start()
    {
        // The hover starts at the low end: with hooverDistance 2 the bob runs between -1 and +1
        // local y, and each half takes 1.5 s.
        Vector3 pos = hooverContainer.transform.localPosition;
        pos.y = -0.5f * hooverDistance;
        hooverContainer.transform.localPosition = pos;

        // Built before Fly is called below, because FlySlow plays this sequence.
        _hoverSequence = DOTween.Sequence();
        _hoverSequence.Append(hooverContainer.transform.DOLocalMoveY(0.5f * hooverDistance, CHANGE_SPEED_DURATION).SetEase(Ease.InOutSine));
        _hoverSequence.SetLoops(-1, LoopType.Yoyo);
        _hoverSequence.Pause();

        // Sets the camera offset at once, so the first tween to the same slow offset causes no
        // visible shift.
        objectFollower.offset.x = cameraOffsetSlow;

        Fly();
    }

    public void SetSkin(CharacterSkinData skinData)
    {
        spine.SetSkin(skinData);
    }

    public override void StopAtMission()
    {
        MoveToMissionPosition();
    }

    public override void LeaveMission()
    {
        // Set to Flying before SetSpeed so touch handlers respond again; the Start animation plays
        // lift-off and then loops fly.
        _state = State.Flying;
        spine.SetState(HeliSpineController.State.Start);

        SetSpeed(Speed.Normal);
    }

    public override void SetSpeed(Speed speed)
    {
        switch (speed)
        {
            case Speed.Normal:
                FlySlow();
                break;
            case Speed.Fast:
                FlyFast();
                break;
            case Speed.None:
            case Speed.Zero:
            default:
                // Stops movement at once without tweening speed, tilt or camera, and with _state
                // None all touches are ignored.
                _state = State.None;
                _isMoving = false;
                break;
        }
    }

    public void Fly()
    {
        _state = State.Flying;

        FlySlow();

        spine.SetState(HeliSpineController.State.Fly);
    }

    public void MoveToMissionPosition()
    {
        // Pausing the hover here lets a later FlySlow play it again.
        _hoverSequence.Pause();

        // Stop time scales with the square of the current speed: at -8 the factor is 1 and the
        // stop takes 1 s, and at -4 the factor is 0.5 and the stop takes 0.25 s.
        float factor = _currentSpeed / speedFast;
        float duration = factor * factor * STOP_FAST_DURATION;
        _state = State.MovingToMissionPosition;
        TweenRotation(0f, duration);
        // The landing step runs only when this tween completes; a later TweenSpeed call kills the
        // tween, and its OnComplete then never fires.
        TweenSpeed(0f, duration, delegate
        {
            _isMoving = false;
            spine.SetState(HeliSpineController.State.Land);
            container.transform.DOMove(missionPosition.transform.position, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.InOutQuad).OnComplete(delegate
            {
                _state = State.Mission;
            });
        });

        Singleton.Get<AudioService>().StopLoop(AudioId.HelicopterAccelerate);
        Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
    }

    public void StartMission()
    {
    }

    public void OnTouch()
    {
        if (_state == State.Flying)
        {
            FlyFast();
        }
    }

    public void OnTouchRelease()
    {
        if (_state == State.Flying)
        {
            FlySlow();
            // Resets the touch target to the midpoint of the limits so the heli drifts back to the
            // middle; limits at y 4 and -2 give a target of 1.
            touchFollower.position = (movementLimitTop.transform.position + movementLimitBottom.transform.position) * 0.5f;
        }
    }

    private void FlySlow()
    {
        _isMoving = true;

        _hoverSequence.Play();

        TweenRotation(0f, CHANGE_SPEED_DURATION);
        TweenCameraOffset(cameraOffsetSlow);
        // An empty callback is passed because TweenSpeed invokes onFinished unconditionally on
        // completion.
        TweenSpeed(speedSlow, CHANGE_SPEED_DURATION, delegate { });

        Singleton.Get<AudioService>().StopLoop(AudioId.HelicopterAccelerate);
        Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
    }

    private void FlyFast()
    {
        _isMoving = true;

        // Tilts by -10 degrees while flying fast; FlySlow and MoveToMissionPosition tween the tilt
        // back to 0.
        TweenRotation(-10f, CHANGE_SPEED_DURATION);
        TweenCameraOffset(cameraOffsetFast);
        TweenSpeed(speedFast, CHANGE_SPEED_DURATION, delegate { });

        Singleton.Get<AudioService>().PlayLoop(AudioId.HelicopterAccelerate);
        Singleton.Get<AudioService>().PlayLoop(GetAlarmAudioId());
    }


    private AudioId GetAlarmAudioId()
    {
        return Language.Instance().currentLanguage.UseEuropeanSound() ? AudioId.HelicopterAlarmEU : AudioId.HelicopterAlarm;
    }

    private void TweenRotation(float targetRotation, float duration = 2f)
    {
        if (_rotationTween != null)
        {
            _rotationTween.Kill();
        }

        // Only z is replaced, so the container keeps its current x and y rotation.
        Vector3 euler = container.transform.eulerAngles;

        euler.z = targetRotation;

        _rotationTween = container.transform.DORotate(euler, duration).SetEase(Ease.InOutQuad).OnComplete(delegate
        {
            _rotationTween = null;
        });
    }

    private void TweenCameraOffset(float offset)
    {
        if (_cameraOffsetTween != null)
        {
            _cameraOffsetTween.Kill();
        }

        _cameraOffsetTween = DOTween.To(() => objectFollower.offset.x, delegate (float x)
        {
            objectFollower.offset.x = x;
        }, offset, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.InOutQuad);
    }


    private void TweenSpeed(float target, float duration, Action onFinished)
    {
        if (_speedTween != null)
        {
            _speedTween.Kill();
        }

        _speedTween = DOTween.To(() => _currentSpeed, delegate (float x)
        {
            _currentSpeed = x;
        }, target, duration).SetEase(Ease.Linear).OnComplete(delegate { onFinished(); });
    }

    void Update()
    {
        if (_isMoving)
        {
            Vector3 position = container.transform.position;
            // Speed is in units per second, so horizontal movement does not depend on frame rate.
            position.x += Time.deltaTime * _currentSpeed;

            float targetpos = touchFollower.position.y;

            targetpos = Math.Max(targetpos, movementLimitBottom.y);
            targetpos = Math.Min(targetpos, movementLimitTop.y);

            // Closes a fraction of the remaining height gap each frame: with a gap of 3 and
            // deltaTime 0.02 the heli rises 0.06, and it slows as it nears the target.
            position.y += Time.deltaTime * Y_MOVEMENT_SPEED * (targetpos - position.y);

            container.transform.position = position;
        }
    }
}
