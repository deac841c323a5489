/*
 * Points the police car controller and camera followers at whichever vehicle the view has loaded,
 * both at Awake and on every later car load, and unsubscribes when destroyed.
 */
using UnityEngine;

public class PoliceCarConnector : MonoBehaviour
{
    public PoliceCarView carView;
    public PoliceCarController controller;
    public ObjectFollower[] objectFollowers;

    private void Awake()
    {
        if (carView.currentVehicleData != null)
        {
            ConnectCar(carView.currentVehicleData);
        }

        carView.onNewCarLoaded += HandleOnNewCarLoaded;
    }

    private void OnDestroy()
    {
        carView.onNewCarLoaded -= HandleOnNewCarLoaded;
    }

    void HandleOnNewCarLoaded(PoliceCarView obj)
    {
        ConnectCar(obj.currentVehicleData);
    }

    void ConnectCar(VehicleData vehicleData)
    {
        // The controller receives the vehicle's own spine controller and wheel joints, replacing
        // any earlier ones.
        controller.spineController = vehicleData.spineController;
        controller.wheelJoints = vehicleData.wheelJoints;

        foreach (ObjectFollower follower in objectFollowers)
        {
            follower.target = vehicleData.vehicleRigidbody.gameObject;
        }
    }
}
