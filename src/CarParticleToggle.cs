using UnityEngine;

/// <summary>
/// Toggles the activation of its containing GameObject by observing the 
/// on/off state of its relative WheelJoint's JointMotor
/// </summary>
[RequireComponent( typeof (ParticleSystem) )]
public class CarParticleToggle : MonoBehaviour {
    public LootTypeId LootType;
	private WheelJoint2D wheel;
	private ParticleSystem particleSystem;

	private void Awake() {
		this.wheel = GetComponentInParent<WheelJoint2D> ();
		this.particleSystem = GetComponent<ParticleSystem> ();
	}

	private void Update() {
        if( wheel == null || particleSystem == null ) {
            return;
        }
        
        // Get the absolute value in case the VehicleData has a flipped left/right setup
        float speed = Mathf.Abs(this.wheel.motor.motorSpeed);
		ParticleSystem.EmissionModule emission = this.particleSystem.emission;

        emission.enabled = speed > 100;
	}
}
