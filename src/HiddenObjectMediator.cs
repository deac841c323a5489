/*
 * Mediator that runs the hidden-object game between the view and the HiddenObjects model. On
 * register it sets up rooms and places the current item set into shuffled view locations, filling
 * _itemMap from location id to item. When the house enters HiddenObject, it asks the current
 * item's room to request it. The view's onSearchStarted then activates that item's location and
 * highlights its room. Touching that location collects the item and asks for the next one, placing
 * a new set when the current one is empty. _state goes None → AskedToSearch → Searching, and an
 * accepted alert resets it to None.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DorteTro.Shared.Extensions;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class HiddenObjectMediator : EventMediator
{
    [Inject]
    public virtual HiddenObjectView hiddenObjectView { get; set; }

    [Inject]
    public House house { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    enum State
    {
        None,
        AskedToSearch,
        Searching,
    }

    private State _state;

    protected virtual HiddenObjectView view
    {
        get { return this.hiddenObjectView; }
    }

    /// <summary>
    /// Keys are view location ids, which are also indexes into view.locations; the map is rebuilt
    /// by each InitializeHiddenObjects call.
    /// </summary>
    protected Dictionary<int, HiddenObjects.Item> _itemMap = new Dictionary<int, HiddenObjects.Item>();

    public override void OnRegister()
    {
        base.OnRegister();

        view.onSearchStarted += OnSearchStarted;
        view.onLocationTouched += OnLocationTouched;

        dispatcher.AddListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);

        InitializeGame();

        // Called once directly, so a house already in HiddenObject state starts a search without
        // waiting for an event.
        OnHouseStateUpdated(null);
    }

    private void OnDestroy()
    {
        view.onSearchStarted -= OnSearchStarted;
        view.onLocationTouched -= OnLocationTouched;

        dispatcher.RemoveListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);
    }

    protected virtual void InitializeGame()
    {
        view.SetUpRooms(configuration.hiddenObject.rooms);
        dispatcher.Dispatch(EventId.HO_SET_UP_AVAILABLE_ITEMS);

        // Both events are dispatched before InitializeHiddenObjects, which reads
        // hiddenObjects.currentItems.
        dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);

        InitializeHiddenObjects();
    }

    protected void InitializeHiddenObjects()
    {
        _itemMap.Clear();
        view.ResetLocations();

        List<LocationData> locationCandidates = new List<LocationData>(view.GetLocations());
        // Shuffling randomizes which locations items end up in between games.
        locationCandidates.Shuffle();

        if (locationCandidates.Count < hiddenObjects.currentItems.Count)
        {
            Debug.LogWarningFormat(
                "[HiddenObjectMediator::InitializeHiddenObjects] Not enough locations ({0}) to hide all objects ({1}) -> Removing extra items",
                locationCandidates.Count, hiddenObjects.currentItems.Count);

            // Remove extra items if there are no locations available (objects and locations are in sync - non aligned items are objects)
            int count = hiddenObjects.currentItems.Count - locationCandidates.Count;
            for (int i = 0; i < count; i++)
            {
                hiddenObjects.currentItems.RemoveAt(hiddenObjects.currentItems.Count - 1);
            }
        }

        List<HiddenObjects.Item> unplacedItems = new List<HiddenObjects.Item>();
        // Loop the current items to find some place to hide them
        for (int i = 0; i < hiddenObjects.currentItems.Count; i++)
        {
            HiddenObjects.Item item = hiddenObjects.currentItems[i];

            // A location fits when its size is at least the item's size.
            List<LocationData> availableLocations = locationCandidates.FindAll(loc => loc.size >= item.size);
            if (availableLocations.Count > 0)
            {
                // Sorting from small sizes to bigger avoids wasting big locations for small items
                availableLocations.Sort((x, y) => x.size.CompareTo(y.size));

                // Smallest fit: an item of size 2 with candidates of sizes 5, 2 and 3 takes the
                // size-2 location.
                LocationData location = availableLocations[0];
                view.SetItem(location.id, item.id);
                _itemMap[location.id] = item;

                // Removing the location means each location holds at most one item.
                locationCandidates.Remove(location);
                Debug.LogFormat("[HiddenObjectMediator::InitializeHiddenObjects] Hiding {0} in {1}", item.id, location.id);
            }
            else
            {
                Debug.LogWarningFormat("[HiddenObjectMediator::InitializeHiddenObjects] Failed to find location for item={0} size={1}", item.id, item.size);
                // Unplaced items are removed after the loop, so the list is not changed while it
                // is iterated by index.
                unplacedItems.Add(item);
            }
        }

        if (unplacedItems.Count > 0)
        {
            foreach (HiddenObjects.Item unplacedItem in unplacedItems)
            {
                hiddenObjects.currentItems.Remove(unplacedItem);
            }

            // A dropped current item can no longer be found, so a new current item is requested.
            if (unplacedItems.Contains(hiddenObjects.currentItem))
            {
                dispatcher.Dispatch(EventId.HO_SET_NEW_CURRENT_ITEM);
            }
        }
    }

    private void OnHouseStateUpdated(IEvent payload)
    {
        // The GameRunning check keeps repeated HiddenObject updates from restarting a search in
        // progress.
        if (house.state == House.State.HiddenObject && !GameRunning())
        {
            StartSearchForNextItem();
        }

        // An accepted alert ends any search: locations go inactive, askers are cleared, and None
        // lets the next HiddenObject state start fresh.
        if (house.state == House.State.AlertAccepted)
        {
            if (_state == State.AskedToSearch || _state == State.Searching)
            {
                view.SetAllLocationsInactive();
                view.ClearAskForItem();

                _state = State.None;
            }
        }
    }

    private bool GameRunning()
    {
        return (_state == State.AskedToSearch || _state == State.Searching);
    }

    protected virtual void StartSearchForNextItem()
    {
        Debug.Log("[HouseMediator::StartSearchForNextItem] Starting new search");
        dispatcher.Dispatch(EventId.HO_SET_NEW_CURRENT_ITEM);

        view.AskForItem(hiddenObjects.currentItem.id, hiddenObjects.currentItem.roomId);
        _state = State.AskedToSearch;
    }

    protected virtual void OnSearchStarted()
    {
        Debug.LogFormat("[HouseMediator::OnSearchStarted] Search started");
        // First throws if no location holds the current item, so the current item must have been
        // placed by InitializeHiddenObjects.
        int locationIndex = _itemMap.First(arg => arg.Value.id == hiddenObjects.currentItem.id).Key;

        view.SetLocationActive(locationIndex);
        dispatcher.Dispatch(EventId.HO_SEARCH_STARTED);

        // Highlight room
        string roomId = view.locations[locationIndex].roomId;
        dispatcher.Dispatch(EventId.ROOM_HIGHLIGHT, roomId);

        _state = State.Searching;
    }

    private void OnLocationTouched(int id)
    {
        Debug.LogFormat("[HouseMediator::OnLocationTouched] Location touched id={0}", id);

        // The && short-circuits, so the map is only read while Searching; even then, a touched id
        // with no item would throw KeyNotFoundException.
        if (_state == State.Searching && _itemMap[id] == hiddenObjects.currentItem)
        {
            CurrentItemFound();
        }
    }

    protected virtual void CurrentItemFound()
    {
        Debug.LogFormat("[HouseMediator::CurrentItemFound] Item found id={0}", hiddenObjects.currentItem.id);

        // Add to collection
        dispatcher.Dispatch(EventId.HO_COLLECT_CURRENT_ITEM);
        dispatcher.Dispatch(EventId.HO_ITEM_FOUND);

        // View correlation
        view.SetAllLocationsInactive();
        view.ClearAskForItem();

        // The game continues only while the house is still in HiddenObject; otherwise it stops
        // after this item.
        if (house.state == House.State.HiddenObject)
        {
            // Start new room
            if (hiddenObjects.currentItems.Count == 0)
            {
                // When the set is used up, a new set is requested and placed before the next item
                // is asked for.
                dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
                InitializeHiddenObjects();
            }

            StartSearchForNextItem();
        }
    }
}
