/*
 * Turns Lean Touch swipes into camera moves along CameraNode links. The dominant swipe axis picks
 * the direction, and a 0.2 s block follows each swipe.
 */
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

public class SwipeControllerHouse : MonoBehaviour {
    public CameraControllerHouseView cameraController;
    public float cameraPanDuration = 1;
    private bool _blockInput;

    // This registers the event 
    protected virtual void OnEnable()
    {
        // Hook into the events we need
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    protected virtual void OnDisable()
    {
        // Unhook the events
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    public void OnFingerSwipe(LeanFinger finger)
    {
        if (_blockInput)
        {
            return;
        }
        Vector2 swipeScreenDelta = finger.SwipeScreenDelta;
        // The camera moves against the finger. A delta of (-50, 20) has x below -20, so it moves
        // Right. Equal x and y sizes match no branch.
        if (swipeScreenDelta.x < -Mathf.Abs(swipeScreenDelta.y))
        {
            cameraController.MoveToDirection(CameraNode.Connection.Direction.Right, cameraPanDuration);
        }
        else if (swipeScreenDelta.x > Mathf.Abs(swipeScreenDelta.y))
        {
            cameraController.MoveToDirection(CameraNode.Connection.Direction.Left, cameraPanDuration);
        }
        else if (swipeScreenDelta.y < -Mathf.Abs(swipeScreenDelta.x))
        {
            cameraController.MoveToDirection(CameraNode.Connection.Direction.Up, cameraPanDuration);
        }
        else if (swipeScreenDelta.y > Mathf.Abs(swipeScreenDelta.x))
        {
            cameraController.MoveToDirection(CameraNode.Connection.Direction.Down, cameraPanDuration);
        }

        // The block starts even when no direction matched or the camera refused to move.
        StartCoroutine(BlockInput(0.2f));
    }

    IEnumerator BlockInput(float duration)
    {
        _blockInput = true;
        yield return new WaitForSeconds(duration);
        _blockInput = false;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
