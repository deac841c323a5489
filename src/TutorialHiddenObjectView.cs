/*
 * Tutorial layer over the hidden-object view. It positions and toggles hint objects, runs delayed
 * callbacks as coroutines, and locks or unlocks camera input. A private state records which hint
 * or timer is active: ClearAskerHint acts only in the asker states, and a downward swipe clears
 * hints only while the swipe hint is shown. All timers run on this component, so ClearAllTimers
 * cancels every pending callback together.
 */
using System.Collections;
using Lean.Touch;
using UnityEngine;

public class TutorialHiddenObjectView : HiddenObjectView
{
    /// <summary>
    /// Current hint phase; ClearAllHints resets it to None, and each Show method sets its own
    /// phase.
    /// </summary>
    private enum State
    {
        None,
        TimerAskerHint,
        HintingAsker,
        HintingItem,
        HintingSwipe,
    }

    public GameObject askerContainer;
    public GameObject hintContainer;
    public GameObject tappingHint;
    public GameObject swipingHint;
    public CameraControllerHouseView cameraController;
    private State _state;

    public void SetCameraInput(bool isActive)
    {
        if (isActive)
        {
            cameraController.UnlockInput();   
        }
        else
        {
            cameraController.LockInput();
        }
    }

    public void MoveCameraOut()
    {
        cameraController.MoveToNode(cameraController.overviewNode,1.0f,() =>
        {
                
        });
    }

    public void StartAskerHintTimer(float duration, System.Action onTimerFinished)
    {
        _state = State.TimerAskerHint;
        StartCoroutine(Timer(duration, onTimerFinished));
    }

    public void StartTimer(float duration, System.Action onTimerFinished)
    {
        // Unlike StartAskerHintTimer, this leaves _state unchanged.
        StartCoroutine(Timer(duration, onTimerFinished));
    }

    IEnumerator Timer(float duration, System.Action onTimerFinished)
    {
        yield return new WaitForSeconds(duration);
        onTimerFinished();
    }

    public void ClearAllTimers()
    {
        // Stops every coroutine started on this component, including both kinds of hint timer.
        StopAllCoroutines();
    }

    public void ClearAllHints()
    {
        hintContainer.SetActive(false);
        tappingHint.SetActive(false);
        swipingHint.SetActive(false);
        _state = State.None;
    }

    public void ShowSwipingHint()
    {
        Debug.Log("[TutorialHiddenObjectView] Showing swiping hint");
        swipingHint.SetActive(true);
        _state = State.HintingSwipe;
    }

    public void ShowAskerHint()
    {
        Debug.Log("[TutorialHiddenObjectView] Showing asker hint");
        // Places the tapping hint 2.5 units above the asker container.
        MoveHint(tappingHint, askerContainer, 0f, 2.5f);
        tappingHint.SetActive(true);
        _state = State.HintingAsker;
    }

    public void ShowFindHint(int locationId)
    {
        Debug.Log("[TutorialHiddenObjectView] Showing find item hint");
        // locationId is the location key that the mediator takes from its item map.
        HiddenObjectLocation location = locations[locationId];
        MoveHint(hintContainer, location.gameObject);
        hintContainer.SetActive(true);
        _state = State.HintingItem;
    }

    public void ClearAskerHint()
    {
        // Hints are cleared only during the asker timer or asker hint, so a find or swipe hint
        // survives this call.
        if (_state == State.TimerAskerHint || _state == State.HintingAsker)
        {
            ClearAllHints();
            ClearAllTimers();
        }
    }

    private void MoveHint(GameObject hint, GameObject target, float offsetX = 0, float offsetY = 0)
    {
        // Only x and y are copied from the target plus offsets; the hint keeps its own z.
        Vector3 hintPos = hint.transform.position;
        Vector3 targetPos = target.transform.position;
        
        hintPos.x = targetPos.x + offsetX;
        hintPos.y = targetPos.y + offsetY;
        
        hint.transform.position = hintPos;
    }

    protected virtual void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps the static LeanTouch event from
        // calling a disabled view.
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    void OnFingerSwipe(LeanFinger finger)
    {
        Vector2 swipeScreenDelta = finger.SwipeScreenDelta;
        
        // A downward swipe has a negative y larger in magnitude than x; a delta of (30, -120)
        // clears the hints, (150, -120) does not.
        if (_state == State.HintingSwipe && swipeScreenDelta.y < -Mathf.Abs(swipeScreenDelta.x))
        {
            ClearAllHints();
        }
    }
}
