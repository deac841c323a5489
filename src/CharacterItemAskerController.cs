/*
 * Character-based item asker: it shows the requested item in a container and waves until the
 * player clicks it. A click plays the ask animation, raises onSearchStarted, waits 4 s for the
 * dialog, then hides the dialog and resumes idle. _state moves Inactive → GetAttention
 * (AskForItem) → AskForItem (click) → SearchStarted. Clear returns it to Inactive from any state
 * and destroys the displayed item.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CharacterItemAskerController : ItemAskerController
{
    public GameObject itemContainer;
    public GameObject askForItemContainer;

    public CharacterSpineController spineCharacterController;
    public IdleCharacterController idleCharacterController;

    private State _state;

    void Awake()
    {
        // Starting Inactive makes OnClick ignore clicks until AskForItem has run.
        _state = State.Inactive;

        askForItemContainer.gameObject.SetActive(false);
    }

    public override void AskForItem(HiddenObjectItem item)
    {
        Debug.LogFormat("[CharacterItemAskerController::AskForItem] Getting attention item={0}", item.gameObject.name);

        // Idle is stopped first so it does not override the wave animation set next.
        idleCharacterController.StopIdleAnimation(true);
        spineCharacterController.SetState(CharacterSpineController.State.Wave, CharacterSpineController.Direction.Left);

        item.transform.SetParent(itemContainer.transform);

        // Scale and position are reset after reparenting, so the item sits at the container's
        // origin at unit scale wherever it was created.
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        item.SetSortingLayer(SORTING_LAYER_OVERLAY, 100);

        _state = State.GetAttention;

        StartCoroutine(GettingAttentionAudio());
    }

    IEnumerator GettingAttentionAudio()
    {
        while (_state == State.GetAttention)
        {
            float delay = Random.Range(3.0f, 5.0f);
            yield return new WaitForSeconds(delay);
        }
    }

    public override void Clear()
    {
        // Only in this state does AskAnimation run with the dialog shown; stopping it keeps it
        // from later setting SearchStarted and resuming idle on its own.
        if (_state == State.AskForItem)
        {
            StopAllCoroutines();
            askForItemContainer.gameObject.SetActive(false);
        }

        // Idle was stopped by AskForItem in both states; in SearchStarted, AskAnimation has
        // already resumed it.
        if (_state == State.AskForItem || _state == State.GetAttention)
        {
            idleCharacterController.ResumeIdleAnimation();
        }

        _state = State.Inactive;

        // Every child is destroyed, including the item placed there by AskForItem.
        foreach (Transform child in itemContainer.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnClick()
    {
        if (AcceptTouchInput())
        {
            // StartSearch changes the state at once, so further clicks are ignored.
            StartSearch();
        }
    }

    private bool AcceptTouchInput()
    {
        return _state == State.GetAttention;
    }

    private void StartSearch()
    {
        _state = State.AskForItem;
        StartCoroutine(AskAnimation());
    }

    private IEnumerator AskAnimation()
    {
        spineCharacterController.SetState(CharacterSpineController.State.Ask, CharacterSpineController.Direction.Left);
        askForItemContainer.gameObject.SetActive(true);

        // Unlike the ghost asker, the event fires as soon as the dialog appears, before the wait.
        onSearchStarted();

        // Wait for the asking dialog to end so the items are hidden
        yield return new WaitForSeconds(4.0f);

        askForItemContainer.gameObject.SetActive(false);
        idleCharacterController.ResumeIdleAnimation();

        // User input is no longer accepted and SearchStarted has to be dispatched
        _state = State.SearchStarted;
    }

    void OnDestroy()
    {
    }
}
