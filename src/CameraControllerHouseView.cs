/*
 * Drives an orthographic house camera between CameraNode positions and lets the player scroll it
 * vertically with drag and fling. Update runs a touch state machine: ZoomedOut, then
 * PossiblyDragging, Dragging and DraggingKinetic, which decays back to ZoomedOut. Node moves run
 * through RequestToMoveToNode, which refuses while dragging or while the input-lock counter is
 * above zero, and otherwise tweens or snaps the camera position and size. Size is scaled by the
 * AspectRatioWidthScaler factor. UpdateState raises onZoomIn or onZoomOut only when the state
 * really changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

[RequireComponent(typeof(AspectRatioWidthScaler))]
public class CameraControllerHouseView : View {
    public Camera mainCamera;
    public List<CameraNode> cameraNodes;

    public CameraNode startingNode;
    public CameraNode overviewNode;
    public CameraNode alertNode;

    public TouchFollower touchFollower;
    /// <summary>
    /// Distance the touch must move from where it started before a press counts as a drag instead
    /// of a tap.
    /// </summary>
    public float dragThresholdDistance = 0.05f;

    /// <summary>
    /// Bounds the camera's y position is clamped to while dragging and while coasting after
    /// release.
    /// </summary>
    public float cameraYMin;
    public float cameraYMax;

    /// <summary>
    /// Seconds over which the release speed falls linearly to zero in DraggingKinetic.
    /// </summary>
    public float speedDampeningTime = 0.5f;
    public bool moveToOverviewNodeOnStart = true;

    /// <summary>
    /// Empty default delegates let these be invoked with no subscribers without a null check.
    /// </summary>
    public Action onZoomIn = delegate { };
    public Action onZoomOut = delegate { };
    
    public enum State {
        None,
        ZoomedOut,
        ZoomedIn,
        PossiblyDragging,
        Dragging,
        DraggingKinetic,
        Zooming
    }

    private Vector2 _dragStart;
    private float _distance;
    
    /// <summary>
    /// Camera scroll speed in units per second, measured on the last drag frame and used for the
    /// coast after release.
    /// </summary>
    public float _speed;
    private float _currentSpeedDampeningTime;
    public State _state = State.None;
    private CameraNode _currentNode;
    private AspectRatioWidthScaler _scaleToWidth;
    
    /// <summary>
    /// Is the player currently allowed to click or drag?
    /// decrease to allow inputs
    /// increase to lock inputs
    /// </summary>
    private int _acceptingInputLock;
    /// <summary>
    /// Input is locked while at least one LockInput call has not been matched by UnlockInput.
    /// </summary>
    public bool inputLocked => _acceptingInputLock > 0;

    protected override void Awake() {
        base.Awake();

        _scaleToWidth = GetComponent<AspectRatioWidthScaler>();
    }
    protected override void Start() {
        base.Start();
        
        // The scale factor must be current before the first MoveToNode, which multiplies node
        // sizes by it.
        _scaleToWidth.UpdateCameraSizeScaleFactor();
        
        if (moveToOverviewNodeOnStart)
        {
            // A zero duration snaps the camera at once. The state is set directly rather than
            // through UpdateState, so no onZoomOut fires at startup. If this is skipped, the state
            // stays None and Update ignores touches.
            MoveToNode(startingNode, 0, () =>
            {
                _state = State.ZoomedOut;
            });
        }
    }

    public void LockInput()
    {
        _acceptingInputLock++;
        Debug.LogFormat("[CameraControllerHouseView::LockInput] Locking input lockCount(post)={0}", _acceptingInputLock);

    }

    public void UnlockInput()
    {
        _acceptingInputLock--;
        // Extra unlocks clamp at zero, so the count never goes negative and does not need extra
        // locks to re-lock.
        _acceptingInputLock = Math.Max(0, _acceptingInputLock);
        Debug.LogFormat("[CameraControllerHouseView::Unlocking] Unlocking input lockCount(post)={0}", _acceptingInputLock);
    }

    public void MoveToOverviewNode(float duration = 1)
    {
        // The click sound plays even when the move is then refused for a drag or a lock.
        Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
        RequestToMoveToNode(overviewNode, duration, () =>
        {
            UpdateState(State.ZoomedOut);
        });
    }

    public void MoveToAlertNode()
    {
        RequestToMoveToNode(alertNode, 1, () =>
        {
            UpdateState(State.ZoomedIn);
        });
    }
    
    /// <summary>
    /// An index outside the list only logs a warning. After success, any node other than
    /// startingNode sets ZoomedIn; UpdateState ignores this when MoveToNode has already set it.
    /// </summary>
    public void MoveToNode(int index, float duration, Action onSuccess)
    {
        if (index < 0 || index >= cameraNodes.Count)
        {
            Debug.LogWarningFormat("[CameraControllerHouse::MoveToNode] Index out of range {0} >= {1}", index, cameraNodes.Count);
            return;
        }

        CameraNode node = cameraNodes[index];
        RequestToMoveToNode(node,
            duration,
            () =>
            {
                onSuccess();
                if (node != startingNode)
                {
                    UpdateState(State.ZoomedIn);
                }
            });
    }

    public void MoveToDirection(CameraNode.Connection.Direction direction, float duration)
    {
        List<CameraNode.Connection> connections =
            _currentNode.connections.FindAll(obj => obj.direction == direction);
        // Zero or several connections in that direction both count as no move.
        if (connections.Count == 1)
        {
            RequestToMoveToNode(connections[0].node,
                duration,
                () => { });
        }
        else
        {
            Debug.LogWarningFormat("[CameraControllerHouse::MoveToDirection] Could not find connection for direction {0}", direction);
        }
    }

    /// <summary>
    /// Unlike MoveToNode, this path respects drags and locks. In ZoomedOut or PossiblyDragging a
    /// touch may be the start of a drag, so the move is held back briefly instead of being made at
    /// once.
    /// </summary>
    public void RequestToMoveToNode(CameraNode node, float duration, Action onSuccess)
    {
        if (_state == State.Dragging)
        {
            return;
        }

        if (inputLocked)
        {
            Debug.LogFormat("[CameraControllerHouseView::RequestToMoveToNode] Input is locked lockCount={0}", _acceptingInputLock);
            return;
        }

        // -- If we are in ZoomedOut, check if the player wants to drag with PossiblyDragging state.
        // Else he may be pressing a button
        if (_state == State.ZoomedOut || _state == State.PossiblyDragging)
        {
            StartCoroutine(DecideIfMoveToNode(node, duration, onSuccess));
        }
        else
        {
            MoveToNode(node, duration, onSuccess);
        }
    }

    private IEnumerator DecideIfMoveToNode(CameraNode node, float duration, Action onSuccess)
    {
        // The 0.1 s wait gives Update time to turn the same touch into a drag, which cancels the
        // move.
        yield return new WaitForSeconds(0.1f);
        if (_state != State.Dragging)
        {
            MoveToNode(node, duration, onSuccess);
        }
    }

    /// <summary>
    /// Moves without checking locks or drag state. A positive duration tweens position and size
    /// with InOutCubic; zero or less snaps. The target size is the node size times the scale
    /// factor, for example 5 × 1.2 = 6.
    /// </summary>
    public void MoveToNode(CameraNode node, float duration, Action onSuccess)
    {
        if (duration > 0)
        {
            // Kills running tweens on the camera without completing them, so an earlier size tween
            // does not fight the new one.
            mainCamera.DOKill(false);
            mainCamera.transform.DOMove(node.transform.position, duration).SetEase(Ease.InOutCubic);
            mainCamera.DOOrthoSize(node.cameraSize * _scaleToWidth.cameraSizeScaleFactor, duration).SetEase(Ease.InOutCubic);
        }
        else
        {
            mainCamera.transform.position = node.transform.position;
            mainCamera.orthographicSize = node.cameraSize * _scaleToWidth.cameraSizeScaleFactor;
        }

        // The node is recorded before any tween finishes, so MoveToDirection already measures from
        // the target.
        _currentNode = node;
        
        if (node != startingNode)
        {
            UpdateState(State.ZoomedIn);
        }

        // onSuccess runs right away, not when the tween ends.
        onSuccess();
    }

    /// <summary>
    /// Every state other than ZoomedOut, drag states included, counts as zoomed in for the
    /// callbacks. Update changes _state directly, so drag transitions raise no callbacks.
    /// </summary>
    public void UpdateState(State newState)
    {
        if (newState == _state)
        {
            return;
        }

        if (newState == State.ZoomedOut)
        {
            onZoomOut();
        }
        else
        {
            onZoomIn();
        }

        _state = newState;
    }

    void Update()
    {
        if (_state == State.ZoomedOut)
        {
            if (touchFollower.isTouched)
            {
                _state = State.PossiblyDragging;
                _dragStart = touchFollower.position;
            }
        }
        else if (_state == State.PossiblyDragging)
        {
            if (touchFollower.isTouched)
            {
                // In PossiblyDragging the distance is the full 2D length from the touch start.
                // With the default threshold, a 0.06 move becomes a drag.
                _distance = (_dragStart - touchFollower.position).magnitude;
                if (_distance > dragThresholdDistance)
                {
                    _state = State.Dragging;
                    _dragStart = touchFollower.position;
                }
            }
            else
            {
                _state = State.ZoomedOut;
            }
        }
        else if (_state == State.Dragging)
        {
            if (touchFollower.isTouched)
            {
                // Only vertical movement scrolls. If the finger goes from y 2.0 to 2.3, the
                // distance is 0.3 and the camera drops 0.3. At a 0.02 s frame, _speed becomes 15.
                _distance = touchFollower.position.y - _dragStart.y;
                _speed = _distance / Time.deltaTime;

                Vector3 cameraPosition = mainCamera.transform.position;
                cameraPosition.y -= _distance;
                cameraPosition.y = Mathf.Min(Mathf.Max(cameraPosition.y, cameraYMin), cameraYMax);
                mainCamera.transform.position = cameraPosition;

                // Shifting the follower by the same amount and re-basing the start means the next
                // frame measures only new finger movement.
                touchFollower.position.y -= _distance;
                _dragStart = touchFollower.position;
            }
            else
            {
                // Releasing the touch starts the coast with the last frame's speed.
                _state = State.DraggingKinetic;
                _currentSpeedDampeningTime = 0;
            }
        }
        else if (_state == State.DraggingKinetic)
        {
            // A new touch during the coast stops it and may start a new drag.
            if (touchFollower.isTouched)
            {
                _state = State.PossiblyDragging;
                _dragStart = touchFollower.position;
            }
            else
            {
                _currentSpeedDampeningTime += Time.deltaTime;
                if (_currentSpeedDampeningTime < speedDampeningTime)
                {
                    // Linear decay: at 0.25 s of a 0.5 s dampening time the factor is 0.5, so a
                    // speed of 15 moves the camera 7.5 units per second.
                    float dampening01 = _currentSpeedDampeningTime / speedDampeningTime;
                    float distance = _speed * (1 - dampening01);
                    Vector3 cameraPosition = mainCamera.transform.position;
                    cameraPosition.y -= distance * Time.deltaTime;
                    cameraPosition.y = Mathf.Min(Mathf.Max(cameraPosition.y, cameraYMin), cameraYMax);
                    mainCamera.transform.position = cameraPosition;
                }
                else
                {
                    _speed = 0;
                    _state = State.ZoomedOut;
                }
            }
        }
    }
}
