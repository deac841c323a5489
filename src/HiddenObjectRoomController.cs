/*
 * Room component that gathers its HiddenObjectLocation children and passes item requests to its
 * optional item asker. While the room is enabled, it relays the asker's onSearchStarted as its own
 * event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HiddenObjectRoomController : MonoBehaviour
{
    const float ITEM_FIND_HINT_DURATION = 5.0f;

    public ItemAskerController itemAsker;

    public List<HiddenObjectLocation> locations;
    public GameObject highlight;

    public Action onSearchStarted = () => {};

    void Awake()
    {
        // Passing true includes locations on inactive children.
        locations = new List<HiddenObjectLocation>(GetComponentsInChildren<HiddenObjectLocation>(true));
    }

    void OnEnable()
    {
        if (itemAsker != null)
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled room relays
            // nothing.
            itemAsker.onSearchStarted += OnSearchStarted;
        }
    }

    void OnDisable()
    {
        if (itemAsker != null)
        {
            itemAsker.onSearchStarted -= OnSearchStarted;
        }
    }

    public void AskForItem(HiddenObjectItem item)
    {
        Debug.LogFormat("[HiddenObjectRoomController::AskForItem] id={0}", GetComponent<RoomId>().id);
        // Unlike ClearAskForItem, there is no null check here, so a room that is asked must have
        // an itemAsker set.
        itemAsker.AskForItem(item);
    }

    public void ClearAskForItem()
    {
        if (itemAsker != null)
        {
            itemAsker.Clear();
        }
    }

    private void OnSearchStarted()
    {
        onSearchStarted();
    }
}
