/*
 * Ghost-based item asker with the same ask flow as the character asker, plus a floating idle. An
 * endless yoyo tween hovers the ghost. A named coroutine picks random animations or flights
 * between movement nodes while _shouldIdle is set. Clicking an idle ghost plays a tickle and then
 * forces a flight. After a click during GetAttention, onSearchStarted fires only after the 3.8 s
 * dialog, and idling restarts. StartIdle and StopIdle must stay paired through _shouldIdle,
 * because OnClick and Tickle read it to decide what to do.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class GhostItemAskerController : ItemAskerController
{
    private const string ANIMATION_ID_GETTING_ATTENTION = "wave";
    private const string ANIMATION_ID_ASK = "ask";
    private const string ANIMATION_ID_TICKLE = "tickle";

    public GameObject itemContainer;
    public GameObject askForItemContainer;
    public GameObject characterContainer;
    public SkeletonAnimation spine;
    public CharacterMovementPosition[] movementNodes;

    private State _state;
    private Sequence _hoverSequence;
    private bool _shouldIdle;
    private Tween _movementTween;

    void Awake()
    {
        askForItemContainer.gameObject.SetActive(false);

        float distance = 2.0f;

        _hoverSequence = DOTween.Sequence();
        // DOLocalMoveY targets local y = 0.5 × 2.0 = 1.0 over 3 s, and the infinite yoyo swings
        // between the starting height and that value.
        _hoverSequence.Append(characterContainer.transform.DOLocalMoveY(0.5f * distance, 3.0f).SetEase(Ease.InOutSine));
        _hoverSequence.SetLoops(-1, LoopType.Yoyo);

        _hoverSequence.Play();

        if (_state == State.Inactive)
        {
            // The skeleton is initialized before IdleAnimation sets animations on its state.
            spine.Initialize(false);
            StartIdle();
        }
    }

    private void StartIdle(bool forceMove = false)
    {
        _shouldIdle = true;
        // Started by name so that StopIdle can stop it with StopCoroutine("IdleAnimation").
        StartCoroutine("IdleAnimation", forceMove);
    }

    private IEnumerator IdleAnimation(bool forceMove = false)
    {
        while (_shouldIdle)
        {
            float duration = Random.Range(1.0f, 3.0f);
            // Random.Range with ints excludes the maximum, so 0–5 are possible: cases 4 and 5 fly
            // (2 of 6), and blink has two cases. forceMove always picks 5, a flight.
            int rand = forceMove ? 5 : Random.Range(0, 6);
            switch (rand)
            {
                case 0: spine.state.SetAnimation(0, "blink", true); break;
                case 1: spine.state.SetAnimation(0, "idle", true); break;
                case 2: spine.state.SetAnimation(0, "stand", true); break;
                case 3: spine.state.SetAnimation(0, "blink", true); break;
                case 4:
                case 5:
                {
                    int nodeIndex = Random.Range(0, movementNodes.Length);
                    CharacterMovementPosition node = movementNodes[nodeIndex];

                    float startX = characterContainer.transform.position.x, endX = node.transform.position.x;
                    // For flights the random duration is replaced, so the loop waits exactly as
                    // long as the flight takes.
                    duration = AnimationUtils.GetDuration(startX, endX);
                    _movementTween = characterContainer.transform.DOMoveX(endX, duration).SetEase(Ease.InOutQuad).
                        OnComplete(() => { _movementTween = null; });
                    // The skeleton is flipped when flying toward smaller x.
                    spine.skeleton.flipX = startX > endX;

                    spine.state.SetAnimation(0, "fly", true);
                    break;
                }
            }

            yield return new WaitForSeconds(duration);
        }
    }

    private void StopIdle()
    {
        // The idle loop is stopped in its current wait; clearing the flag also ends it.
        _shouldIdle = false;
        // Passing false kills the flight where it is instead of jumping it to its end position.
        _movementTween.Kill(false);
        StopCoroutine("IdleAnimation");
    }

    public override void AskForItem(HiddenObjectItem item)
    {
        Debug.LogFormat("[GhostItemAskerController::AskForItem] Getting attention item={0}", item.gameObject.name);

        // Idle must stop first, or the loop would replace the wave animation on its next pass.
        StopIdle();
        spine.state.SetAnimation(0, ANIMATION_ID_GETTING_ATTENTION, true);

        item.transform.SetParent(itemContainer.transform);

        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        item.SetSortingLayer(SORTING_LAYER_OVERLAY, 100);

        _state = State.GetAttention;
    }

    public override void Clear()
    {
        // Only in this state is AskAnimation running with the dialog shown; stopping all
        // coroutines keeps it from later setting SearchStarted and restarting idle.
        if (_state == State.AskForItem)
        {
            StopAllCoroutines();
            askForItemContainer.gameObject.SetActive(false);
        }

        _state = State.Inactive;

        foreach (Transform child in itemContainer.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnClick()
    {
        // Clicks during the wave start the search. Clicks on an idling ghost tickle it, and idle
        // is stopped so the loop cannot replace the tickle animation.
        if (_state == State.GetAttention)
        {
            StartSearch();
        }
        else if (_state == State.Inactive && _shouldIdle)
        {
            StopIdle();
            StartCoroutine(Tickle());
        }
    }

    private IEnumerator Tickle()
    {
        spine.state.SetAnimation(0, ANIMATION_ID_TICKLE, true);
        yield return new WaitForSeconds(3.5f);

        // Idle restarts only if nothing else restarted it or requested an item during the 3.5 s.
        // Because _shouldIdle is false during the tickle, repeated clicks are ignored until then.
        if (_state == State.Inactive && !_shouldIdle)
        {
            StartIdle(forceMove: true);
        }
    }

    private void StartSearch()
    {
        _state = State.AskForItem;
        StartCoroutine(AskAnimation());
    }

    private IEnumerator AskAnimation()
    {
        spine.state.SetAnimation(0, ANIMATION_ID_ASK, true);
        askForItemContainer.gameObject.SetActive(true);

        // Wait for the asking dialog to end so the items are hidden
        yield return new WaitForSeconds(3.8f);

        askForItemContainer.gameObject.SetActive(false);

        // User input is no longer accepted and SearchStarted has to be dispatched
        _state = State.SearchStarted;
        // The state is set before the event, so handlers already see SearchStarted.
        onSearchStarted();

        StartIdle();
    }
}
