/*
 * Station view for the tutorial. It holds the tutorial buttons and hint objects that the mediator
 * switches on and off. It jumps the camera to the start node and runs a 7 s intro pan with input
 * locked, then calls back. It relays car swaps through `onCarsSwapped`. The input lock is not
 * released in this class.
 */
using System;

using UnityEngine;

public class TutorialStationView : StationView
{
    private const float INTRO_CAMERA_PAN_DURATION = 7f;

    public CameraNode introPanStartNode;
    public CameraNode introPanFinishNode;

    public GameObject answerPhoneButton;
    public GameObject startMissionButton;
    public GameObject swapCarsButton;

    public GameObject phoneCallHint;
    public GameObject swapCarsHint;
    public GameObject startPatrolHint;

    /// <summary>
    /// Starts with an empty handler, so `OnCarsSwapped` can raise it without a null check even when
    /// nothing is subscribed.
    /// </summary>
    public event Action onCarsSwapped = () => {};

    public void MoveCameraToStartPosition()
    {
        // A duration of 0 jumps the camera to the start node immediately, before the intro pan
        // moves it on.
        cameraController.MoveToNode(introPanStartNode, 0f, () =>
        {
            // empty
        });
    }
    
    public void RunIntroCameraPan(Action onFinished)
    {
        StartCoroutine(IntroCameraPan(onFinished));
    }
    
    private System.Collections.IEnumerator IntroCameraPan(Action onFinished)
    {
        cameraController.LockInput();

        // The pan begins one frame after the input lock.
        yield return null;

        cameraController.MoveToNode(introPanFinishNode, INTRO_CAMERA_PAN_DURATION, () =>
        {
            // empty
        });
        
        yield return new WaitForSeconds(INTRO_CAMERA_PAN_DURATION);

        onFinished();
    }

    public void ShowPhoneCallHint()
    {
        phoneCallHint.SetActive(true);
    }

    public void ShowSwapCarsHint()
    {
        swapCarsHint.SetActive(true);
    }
    
    public void ShowStartPatrolHint()
    {
        startPatrolHint.SetActive(true);
    }

    public void DisableAllHints()
    {
        phoneCallHint.SetActive(false);
        swapCarsHint.SetActive(false);
        startPatrolHint.SetActive(false);
    }

    /// <summary>
    /// Public entry point that forwards a swap to the mediator's subscriber.
    /// </summary>
    public void OnCarsSwapped()
    {
        onCarsSwapped();
    }
}
