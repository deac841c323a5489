/*
 * Drives the police car by looking up a SpeedData entry for each requested speed and tweening all
 * wheel joint motors and the camera offset toward its values. It also switches the truck animation
 * and the alarm, effect and driving sounds to match. Touch presses request Fast, releases request
 * Normal, and mission stops request Zero. The nitro controller reads the acceptingTouchInput flag
 * kept here to gate its speed requests.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoliceCarController : MissionVehicleController
{
    const float CHANGE_CAMERA_OFFSET_DURATION = 3f;
    const float CHANGE_SPEED_DURATION = 1.5f;

    public float slowSpeed = 300;
    public float fastSpeed = 500;

    public float cameraOffsetSlow = -5f;
    public float cameraOffsetFast;
    public float cameraOffsetZero = -8f;

    public WheelJoint2D[] wheelJoints;

    public ObjectFollower objectFollower;

    public TruckSpineController spineController;

    public GameObject touchTrigger;

    public List<SpeedData> speedData;

    [Serializable]
    public class SpeedData
    {
        public Speed speedId;

        public float motorSpeed;
        public float cameraOffset;
        public bool alarmActive;
        public TruckSpineController.State animationState;
        public AudioId sound;
    }

    private bool _acceptingTouchInput;
    private Tween _cameraOffsetTween;
    private Tween _speedTween;

    public override bool acceptingTouchInput
    {
        get
        {
            return _acceptingTouchInput;
        }
        set
        {
            touchTrigger.SetActive(value);
            _acceptingTouchInput = value;
        }
    }

    private void Awake()
    {
        SetSpeed(Speed.Normal);
        acceptingTouchInput = true;
    }

    public void OnTouch()
    {
        SetSpeed(Speed.Fast);
    }

    public void OnTouchReleased()
    {
        SetSpeed(Speed.Normal);
    }

    public override void StopAtMission()
    {
        SetSpeed(Speed.Zero);
    }

    public override void LeaveMission()
    {
        SetSpeed(Speed.Normal);
    }

    public override void SetSpeed(Speed speedId)
    {
        // FindAll scans the whole list, so duplicate entries are detected and not just the first
        // match.
        List<SpeedData> matches = speedData.FindAll(delegate (SpeedData obj)
        {
            return obj.speedId == speedId;
        });

        // Each speed id needs exactly one entry; a missing or duplicated entry logs an error and
        // leaves the tweens, animation and sounds untouched.
        if (matches.Count != 1)
        {
            Debug.LogErrorFormat("[PoliceCarController] Failed to find unique matching data for speedId={0}", speedId);
            return;
        }

        SpeedData matchedData = matches[0];

        float motorSpeed = matchedData.motorSpeed;

        if (_speedTween != null)
        {
            _speedTween.Kill();
        }

        // Stopping takes longer the faster the car is going. With fastSpeed 500 and a current 500
        // it takes 1.5 s; at 250 it takes 0.375 s.
        float duration = CHANGE_SPEED_DURATION;

        if(speedId == Speed.Zero)
        {
            // Reads only the first joint and assumes every joint shares its speed. A car at rest
            // stops at once.
            float factor = wheelJoints[0].motor.motorSpeed / fastSpeed;
            duration *= factor * factor;
        }

        // Starts from the first joint's current speed, and SetMotorSpeed writes each tweened value
        // to every joint.
        _speedTween = DOTween.To(() => wheelJoints[0].motor.motorSpeed, delegate (float x)
        {
            SetMotorSpeed(x);
        }, motorSpeed, duration).SetEase(Ease.Linear);


        if (_cameraOffsetTween != null)
        {
            _cameraOffsetTween.Kill();
        }

        float targetCameraOffset = matchedData.cameraOffset;

        // The camera offset always takes 3 s, regardless of how long the speed change takes.
        _cameraOffsetTween = DOTween.To(() => objectFollower.offset.x, delegate (float x)
        {
            objectFollower.offset.x = x;
        }, targetCameraOffset, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.Linear);

        spineController.SetState(matchedData.animationState);

        if (matchedData.alarmActive)
        {
            // The alarm variant depends on whether the current language uses European sounds.
            Singleton.Get<AudioService>().PlayLoop(GetAlarmAudioId());
        }
        else
        {
            Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
        }

        // AudioId.None marks entries that have no one-shot sound.
        if (matchedData.sound != AudioId.None)
        {
            Singleton.Get<AudioService>().PlayEffect(matchedData.sound);
        }

        // Only Zero and None stop the driving loop; every other speed keeps it playing.
        if (speedId == Speed.Zero || speedId == Speed.None)
        {
            Singleton.Get<AudioService>().StopLoop(AudioId.TruckDriving);
        }
        else
        {
            Singleton.Get<AudioService>().PlayLoop(AudioId.TruckDriving);
        }
    }

    private AudioId GetAlarmAudioId()
    {
        return Language.Instance().currentLanguage.UseEuropeanSound() ? AudioId.TruckAlarmEU : AudioId.TruckAlarm;
    }

    private void SetMotorSpeed(float speedValue)
    {
        foreach (WheelJoint2D joint in wheelJoints)
        {
            // JointMotor2D is a struct, so it is copied, changed and assigned back; assigning
            // joint.motor.motorSpeed directly would not compile.
            JointMotor2D motor = joint.motor;
            motor.motorSpeed = speedValue;
            joint.motor = motor;
        }
    }
}
