/*
 * Drives the gangster car's wheel motors to keep it a fixed distance ahead of the police car. Each
 * physics step, while moving is allowed, every motor is nudged toward the matching police motor's
 * speed and corrected by the horizontal gap. Stop turns this off and zeroes the motors.
 * wheelJoints, crookCarRigidbody and policeCar must be assigned before FixedUpdate runs.
 */
using UnityEngine;
using DG.Tweening;

public class GangsterCarController : MonoBehaviour {
    const float TARGET_DISTANCE = 20;
    const float SPEED_UP_FACTOR = 3;

    public WheelJoint2D[] wheelJoints;
    public PoliceCarController policeCar;
    public Rigidbody2D crookCarRigidbody;
    public GameObject[] wheels;
    public Spine.Unity.SkeletonAnimation spineAnimation;

    private bool _shouldMove = true;
    
    public void ShowWheels(bool shouldShow) {
        foreach( GameObject wheel in wheels ) {
            wheel.GetComponent<SpriteRenderer>().enabled = shouldShow;
        }
    }
    public void Stop(float duration) {
        this._shouldMove = false;
        foreach (var wheel in this.wheelJoints) {
            var motor = wheel.motor;
            motor.motorSpeed = 0;
            wheel.motor = motor;
            DOTween.To(() => {
                return this.wheelJoints[0].motor.motorSpeed;
            }, (x) => {
                this.SetMotorSpeed(x);
            }, 0, duration).SetEase(Ease.Linear);
        }
    }
    
    /// <summary>
    /// Adjusts speed to make the gangster truck drive parralel to the police truck, a certain distance ahead.
    /// </summary>
    private void FixedUpdate() {
        if (!this._shouldMove) {
            return;
        }
        this.AdjustSpeed (this.policeCar);
    }

    private void AdjustSpeed(PoliceCarController policeCar) {
        var policeRb = policeCar.wheelJoints[0].gameObject.GetComponent<Rigidbody2D>();
        var policeWheelJoints = policeCar.wheelJoints;
        var distance = this.crookCarRigidbody.gameObject.transform.position.x - policeRb.gameObject.transform.position.x;
        // Example: gangster at x=50 and police at x=40 give distance 10 and distanceDif 10, so the
        // gap term adds -30 to each motor speed this step.
        var distanceDif = (TARGET_DISTANCE - distance);
        for (int i = 0; i < wheelJoints.Length; i++) {
            var wheel = wheelJoints[i];
            var motor = wheel.motor;
            // Police joints are matched by index, so the police car needs at least as many joints
            // as this car.
            var policeMotor = policeWheelJoints[i].motor;
            // Closes a tenth of the speed difference to the police motor each step.
            var policeSpeedDif = (policeMotor.motorSpeed - motor.motorSpeed) * 0.1f;
            var distanceSpeed = distanceDif * -1f * SPEED_UP_FACTOR;
            motor.motorSpeed = motor.motorSpeed + policeSpeedDif + distanceSpeed;
            wheel.motor = motor;
        }
    }

    private void SetMotorSpeed(float speedValue) {
        foreach (var wheel in wheelJoints) {
            var motor = wheel.motor;
            motor.motorSpeed = speedValue;
            wheel.motor = motor;
        }
    }

}
