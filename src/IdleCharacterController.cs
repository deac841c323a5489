/*
 * Runs a character's idle behaviour by repeatedly picking a weighted random entry from
 * stateConfigurations. The entry either walks the character to a random waypoint or holds an idle,
 * special or wave pose for a random duration, after which the next pick follows. Poses chain
 * through Invoke and walks through the tween's completion callback. Other code can stop the loop,
 * optionally with a counted lock that every holder must release before it restarts. It can also
 * trigger a short tickle reaction or steer the character to a target point while the loop is
 * active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class IdleCharacterController : MonoBehaviour
{
    [Serializable]
    public class StateConfiguration
    {
        public State state;
        public int probability;
        public float durationMin;
        public float durationMax;
    }

    public enum State
    {
        Moving,
        Idle,
        IdleSpecial,
        Tickling,
        Wave
    }

    private enum InternalState
    {
        None,
        Active,
        Inactive,
        Tickling,
        Locked
    }

    /// <summary>
    /// Passed to GetDuration, so walking time grows with horizontal distance.
    /// </summary>
    private const float MOVEMENT_SPEED = 3f; // points per second

    public CharacterSpineController spineCharacterController;
    public GameObject characterContainer;
    public List<GameObject> positions;
    public List<StateConfiguration> stateConfigurations;
    public bool autostart;

    /// <summary>
    /// Only Active lets PlayNextIdleState, StartTickling and MoveIfAcceptingInput proceed. The
    /// value stays None if autostart never runs.
    /// </summary>
    private InternalState _state;
    private Tweener _currentTween;

    /// <summary>
    /// Counts outstanding StopIdleAnimation(true) calls. Start does not begin the loop while it is
    /// positive.
    /// </summary>
    private int _restartLock = 0;

    void Start()
    {
        if (autostart && _restartLock <= 0)
        {
            _state = InternalState.Active;
            // Invoke by method name delays the first pick by 0.1 seconds.
            Invoke("PlayNextIdleState", 0.1f);
        }
    }

    public void StopIdleAnimation(bool lockRestart = false)
    {
        if (_currentTween != null)
        {
            _currentTween.Kill();
            _currentTween = null;
        }

        // Cancels a pending PlayNextIdleState and a running tickle coroutine, so nothing resumes
        // the loop on its own after this.
        CancelInvoke();
        StopAllCoroutines();

        _state = InternalState.Inactive;
        if (lockRestart)
        {
            _restartLock++;
            _state = InternalState.Locked;
        }
    }

    public void ResumeIdleAnimation()
    {
        UnlockAnd(PlayNextIdleState);
    }

    private void UnlockAnd(Action onUnlocked)
    {
        // Two locking stops raise the count to 2. The first resume drops it to 1 and does nothing
        // else, and the second drops it to 0 and restarts. With no lock held, a resume restarts
        // immediately.
        if (_restartLock > 0)
        {
            _restartLock--;
            if (_restartLock == 0)
            {
                _state = InternalState.Active;
                onUnlocked();
            }
        }
        else
        {
            _state = InternalState.Active;
            onUnlocked();
        }
    }

    public void StartTickling()
    {
        if (_state == InternalState.Active)
        {
            StopIdleAnimation();
            StartCoroutine(RunTickling());
        }
    }

    private IEnumerator RunTickling()
    {
        Singleton.Get<AudioService>().PlayEffect(AudioId.StaffTickle);

        spineCharacterController.SetState(CharacterSpineController.State.Tickle, CharacterSpineController.Direction.Left);
        _state = InternalState.Tickling;
        // The tickle lasts 1 to 1.5 seconds. The state returns to Active first, so the walk that
        // follows chains back into the idle loop when it completes.
        float duration = UnityEngine.Random.Range(1f, 1.5f);
        yield return new WaitForSeconds(duration);
        _state = InternalState.Active;
        StartNewMove();
    }

    public void MoveIfAcceptingInput(Vector3 targetPosition, Action onSuccess)
    {
        if (_state == InternalState.Active)
        {
            StopIdleAnimation();
            MoveTo(targetPosition);
            // StopIdleAnimation left the state Inactive. Setting it back to Active lets the walk's
            // completion call PlayNextIdleState, which resumes the loop on arrival.
            _state = InternalState.Active;
            onSuccess();
        }
    }

    private void PlayNextIdleState()
    {
        if (_state != InternalState.Active)
        {
            return;
        }
        // Builds cumulative thresholds. Probabilities 50, 30 and 20 give thresholds 50, 80 and
        // 100. A rand of 65 from 0 to 99 first falls below 80, so index 1 is chosen. An entry with
        // probability 0 is never chosen.
        int total = 0;
        List<int> thresholds = new List<int>();
        foreach (StateConfiguration item in stateConfigurations)
        {
            total += item.probability;
            thresholds.Add(total);
        }
        int rand = UnityEngine.Random.Range(0, total);
        int index = thresholds.FindIndex((obj) => rand < obj);
        StateConfiguration selectedConfiguration = stateConfigurations[index];
        State selectedState = selectedConfiguration.state;
        // A Moving entry ignores this duration, because walk length comes from distance.
        float duration = UnityEngine.Random.Range(selectedConfiguration.durationMin, selectedConfiguration.durationMax);
        switch (selectedState)
        {
            case State.Moving:
                StartNewMove();
                break;

            case State.IdleSpecial:
                spineCharacterController.SetState(CharacterSpineController.State.IdleSpecial, CharacterSpineController.Direction.Left);
                Invoke("PlayNextIdleState", duration);
                break;

            case State.Wave:
                spineCharacterController.SetState(CharacterSpineController.State.Wave, CharacterSpineController.Direction.Left);
                Invoke("PlayNextIdleState", duration);
                break;

            // Idle and Tickling entries both play the plain idle pose.
            default:
                spineCharacterController.SetState(CharacterSpineController.State.Idle, CharacterSpineController.Direction.Left);
                Invoke("PlayNextIdleState", duration);
                break;
        }
    }

    private void StartNewMove()
    {
        // Only waypoints more than 1 unit away qualify, so the current spot is not picked again.
        // With none available, nothing further is scheduled, and cycling halts while the state
        // stays Active.
        List<GameObject> availablePositions = positions.FindAll((obj) => Mathf.Abs((obj.transform.position - characterContainer.transform.position).magnitude) > 1f);
        if (availablePositions.Count == 0)
        {
            return;
        }
        int rand = UnityEngine.Random.Range(0, availablePositions.Count);
        MoveTo(availablePositions[rand].transform.position);
    }

    private void MoveTo(Vector3 endPosition)
    {
        float duration = AnimationUtils.GetDuration(characterContainer.transform.position.x, endPosition.x, MOVEMENT_SPEED);
        _currentTween = characterContainer.transform
            .DOMove(endPosition, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                _currentTween = null;
                PlayNextIdleState();
            });
        // The facing is taken from the start and end x, before the tween moves the container.
        spineCharacterController.SetState(CharacterSpineController.State.Walk, AnimationUtils.GetDirection(characterContainer.transform.position.x, endPosition.x));
    }
}
