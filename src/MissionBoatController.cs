/*
 * Controls a boat moved by wheel-joint motors. SetSpeed tweens every motor toward a speed level
 * and the camera follower's x offset toward a matching value, toggles a bobbing wave mover, and
 * switches the alarm light animation and looping sounds. Touch picks Fast while held and Slow on
 * release. Each SetSpeed kills the previous speed and camera tweens, so only one of each runs.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class MissionBoatController : MonoBehaviour {
	/// <summary>
	/// None and Zero both mean speed 0; None keeps the slow camera offset used at start, while Zero
	/// is the stop that enables waves and the wider offset.
	/// </summary>
	public enum Speed {
		None,
		Slow,
		Fast,
		Zero
	}

	private const float CHANGE_CAMERA_OFFSET_DURATION = 3;
	private const float CHANGE_SPEED_DURATION = 1.5f;

	/// <summary>
	/// Negative values, so faster driving means a more negative motor speed.
	/// </summary>
	public float slowSpeed = -400;
	public float fastSpeed = -800;
	public float cameraOffsetSlow = 8;
	public float cameraOffsetFast = 3;
	public float cameraOffsetZero = 10;
	public WheelJoint2D[] wheelJoints;
	public ObjectFollower objectFollower;
	public WaveMover waveMover;
    public ParticleSystem[] waterParticles;
	public SkeletonAnimation driverSkeletonAnimation;
	public SkeletonAnimation alarmLightSkeletonAnimation;
    public string baseSkinId;
    public GameObject touchTrigger;

	private Tween _cameraOffsetTween;
	private Tween _speedTween;

    /// <summary>
    /// Setter only: enabling or disabling the touch trigger object is the whole effect.
    /// </summary>
    public bool acceptingTouchInput {
        set {
            this.touchTrigger.SetActive(value);
        }
    }

	private void Awake() {
		this.objectFollower.offset.x = GetCameraOffsetX(Speed.None);
        this.acceptingTouchInput = true;
		this.waveMover.enabled = false;
	}

	public void OnArrivedAtMissionLocation() {
        for( int i = 0; i < this.waterParticles.Length; i++ ) {
            this.waterParticles[i].Stop();
        }
    }

    public void SetSkin(CharacterSkinData skinData) {
        // sets the correct driver
		SpineSkineUtils.SetDriverSkin(this.driverSkeletonAnimation, skinData, this.baseSkinId);

		// Flip x for correct orientation of boat
		this.driverSkeletonAnimation.skeleton.flipX = true;
	}

	public void OnTouch() {
        this.SetSpeed(Speed.Fast);
	}

	public void OnTouchReleased() {
        this.SetSpeed(Speed.Slow);
	}

	public void SetSpeed(Speed speed) {
		var speedValue = GetSpeedValue(speed);
		if (this._speedTween != null) {
			this._speedTween.Kill();
		}
		float changeSpeedDuration = CHANGE_SPEED_DURATION;

        // Calculate has long it takes to come to a full stop
		if (speed == Speed.Zero) {
			//#1 Get the time value to burn it down from our constant value.
			//#2 Multiply with the double square factor of the speed ratio.
            float factor = this.wheelJoints[0].motor.motorSpeed / this.fastSpeed;
			// Example: stopping from -400 with fastSpeed -800 gives factor 0.5 and 1.5 × 0.25 =
			// 0.375 s; stopping from full fast speed takes the whole 1.5 s.
			changeSpeedDuration *= factor * factor;
		}
		// The tween reads its start from the first joint only, relying on SetMotorSpeed keeping
		// all joints at one speed.
		this._speedTween = DOTween.To(() => {
			return this.wheelJoints[0].motor.motorSpeed;
		}, (x) => {
			this.SetMotorSpeed(x);
		}, speedValue, changeSpeedDuration).SetEase(Ease.Linear);

		if (this._cameraOffsetTween != null) {
			this._cameraOffsetTween.Kill();
		}

		var offsetValue = GetCameraOffsetX(speed);
		this._cameraOffsetTween = DOTween.To(() => {
			return this.objectFollower.offset.x;
		}, (x) => {
			this.objectFollower.offset.x = x;
		}, offsetValue, CHANGE_CAMERA_OFFSET_DURATION).SetEase(Ease.Linear);

		this.waveMover.enabled = speed == Speed.Zero;

        string animationName = "off";
        // Alarm sound should only be looping while fast sound is playing
        // (Siren light viz lingers as the boat goes into Zero mode)
		if (speed == Speed.Fast) {
            animationName = "on";
            Singleton.Get<AudioService>().PlayLoop(GetAlarmAudioId());
            Singleton.Get<AudioService>().PlayLoop(AudioId.BoatDriveFast);
		}
		else {
            Singleton.Get<AudioService>().StopLoop(GetAlarmAudioId());
            Singleton.Get<AudioService>().StopLoop(AudioId.BoatDriveFast);
		}
        this.alarmLightSkeletonAnimation.state.SetAnimation(0, animationName, true);
	}

    AudioId GetAlarmAudioId() {
        // The alarm sound variant follows the current language.
        string lang = Language.Instance().currentLanguage;
        if( AudioIdHelper.UseEuropeanSound(lang) ) {
            return AudioId.BoatAlarmEU;
        }
        return AudioId.BoatAlarmUS;
    }

    private void SetMotorSpeed(float speedValue) {
		foreach (var wheel in this.wheelJoints) {
			var motor = wheel.motor;
			motor.motorSpeed = speedValue;
			wheel.motor = motor;
		}
	}

	private float GetSpeedValue(Speed speed) {
		switch (speed) {
			case Speed.Slow: return this.slowSpeed;
			case Speed.Fast: return this.fastSpeed;
		}
		// If None or Zero
		return 0;
	}

	/// <summary>
	/// Unknown values fall back to the slow offset, as None does.
	/// </summary>
	private float GetCameraOffsetX(Speed speed) {
		switch (speed) {
			case Speed.None: return this.cameraOffsetSlow;
			case Speed.Slow: return this.cameraOffsetSlow;
			case Speed.Fast: return this.cameraOffsetFast;
			case Speed.Zero: return this.cameraOffsetZero;
		}
		return this.cameraOffsetSlow;
	}
}
