using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a car prefab's root and names the parts that the car's connectors hand to the
/// controllers: the Spine animation, the wheel joints and wheels, the body, the loot particles.
/// </summary>
public class VehicleData : MonoBehaviour
{
    public TruckSpineController spineController;
    public WheelJoint2D[] wheelJoints;
    public Rigidbody2D vehicleRigidbody;
    public GameObject[] wheels;
    public List<CarParticleToggle> carParticles;
}
