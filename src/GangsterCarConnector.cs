/*
 * Wires the car loaded in carView into controller and points each object follower at its
 * rigidbody, once in Awake if a car already exists and again whenever the view reports a newly
 * loaded car.
 */
using UnityEngine;

public class GangsterCarConnector : MonoBehaviour {
    // The view with the active gangster car
    public GangsterCarView carView;

    // The controller which needs to be configured with the current gangster car
    public GangsterCarController controller;
    public ObjectFollower[] objectFollowers;

    private void Awake() {
        if (carView.currentVehicleData != null) {
            this.ConnectCar(carView.currentVehicleData);
        }
        carView.onNewCarLoaded += this.HandleOnNewCarLoaded;
    }

    private void OnDestroy() {
        carView.onNewCarLoaded -= this.HandleOnNewCarLoaded;
    }

    private void HandleOnNewCarLoaded(GangsterCarView obj)
    {
        this.ConnectCar(obj.currentVehicleData);
    }

    private void ConnectCar(VehicleData vehicleData) {
        controller.wheelJoints = vehicleData.wheelJoints;
        controller.crookCarRigidbody = vehicleData.vehicleRigidbody;
        controller.wheels = vehicleData.wheels;
        // The skeleton animation is searched on or below the car's rigidbody object, so it must
        // live there.
        controller.spineAnimation = vehicleData.vehicleRigidbody.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

        foreach (ObjectFollower objectFollower in this.objectFollowers) {
            objectFollower.target = vehicleData.vehicleRigidbody.gameObject;
        }
    }
}
