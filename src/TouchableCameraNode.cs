/*
 * Asks the camera to move to its node when touched, subject to the camera's drag and lock checks.
 */
using UnityEngine;

public class TouchableCameraNode : MonoBehaviour {
    public CameraControllerHouseView cameraController;
    public CameraNode cameraNode;

    public void OnTouched()
    {
        cameraController.RequestToMoveToNode(cameraNode, 1, () =>
        {
            
        });
    }
}
