/*
 * Tutorial version of the hidden-object game, limited to two rooms with one target item each.
 * InitializeGame makes only reception items available, builds both rooms in the view, and picks
 * the first placed item of each room as the current items. Hints run on timers in the tutorial
 * view: an asker hint, a find hint during each search, and a swipe hint for the second item. The
 * first find starts the next search and re-arms the asker hint after a popup change. The second
 * find pulls the camera out, locks input and dispatches the alert start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class TutorialHiddenObjectMediator : HiddenObjectMediator
{
    /// <summary>
    /// Keys into configuration.hiddenObject.rooms; the dictionary indexer throws if either room is
    /// missing.
    /// </summary>
    private const string INITIAL_ROOM_ID = "reception";
    private const string SECOND_ROOM_ID = "op";
    private const float ITEM_ASK_HINT_DURATION = 2.0f;
    private const float ITEM_FIND_HINT_DURATION = 5.0f;

    [Inject]
    public virtual TutorialHiddenObjectView tutorialHiddenObjectView { get; set; }
    
    /// <summary>
    /// Not injected; the view property below returns the injected tutorial view instead.
    /// </summary>
    public override HiddenObjectView hiddenObjectView { get; set; }
    
    /// <summary>
    /// Counts finds; a value of 1 or more selects the second-item branches in CurrentItemFound and
    /// OnSearchStarted.
    /// </summary>
    private int _amountItemsFound;

    protected override HiddenObjectView view
    {
        get { return tutorialHiddenObjectView; }
    }

    protected override void InitializeGame()
    {
        //Only the reception room is initially unlocked and has items available
        Dictionary<string, RoomData> initialRooms = new Dictionary<string, RoomData>{{INITIAL_ROOM_ID, configuration.hiddenObject.rooms[INITIAL_ROOM_ID]}};
        // SetUpItems sees only the reception room, so only its items can become available.
        SetUpItems(initialRooms);
        
        hiddenObjects.itemHistory.Clear();

        dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);

        // The second room is added after SetUpItems, so the view builds both rooms while the
        // available pool still comes from reception alone.
        initialRooms[SECOND_ROOM_ID] = configuration.hiddenObject.rooms[SECOND_ROOM_ID];
        
        view.SetUpRooms(initialRooms);
        
        InitializeHiddenObjects();

        List<LocationData> locations = view.GetLocations();
        Dictionary<string, List<string>> locationItemsMap = new Dictionary<string, List<string>>();
        locationItemsMap[INITIAL_ROOM_ID] = new List<string>();
        locationItemsMap[SECOND_ROOM_ID] = new List<string>();
        
        // Keys of _itemMap are location ids; each placed item is filed under its location's room.
        // FindAll(...)[0] throws if no location has that id.
        foreach (var entry in _itemMap)
        {
            LocationData location = locations.FindAll(obj => obj.id == entry.Key)[0];
            locationItemsMap[location.roomId].Add(entry.Value.id);
        }
        
        Debug.LogFormat("[TutorialHiddenObjectMediator::InitializeGame] locationItemsMap[INITIAL_ROOM_ID]={0}, locationItemsMap[SECOND_ROOM_ID]={1}", locationItemsMap[INITIAL_ROOM_ID].Count, locationItemsMap[SECOND_ROOM_ID].Count);
        
        // The tutorial asks for one item per room, so both rooms need at least one placed item;
        // otherwise it logs and keeps the previous current items.
        if (locationItemsMap[INITIAL_ROOM_ID].Count == 0 || locationItemsMap[SECOND_ROOM_ID].Count == 0)
        {
            Debug.LogError("[TutorialHiddenObjectMediator::InitializeGame] Failed to set up tutorial hidden object game");
            return;
        }
        
        hiddenObjects.currentItems.Clear();
        // Order matters: the reception item comes first and becomes currentItem; the second-room
        // item follows.
        hiddenObjects.currentItems.Add(configuration.hiddenObject.items[locationItemsMap[INITIAL_ROOM_ID][0]]);
        hiddenObjects.currentItems.Add(configuration.hiddenObject.items[locationItemsMap[SECOND_ROOM_ID][0]]);

        hiddenObjects.currentItem = hiddenObjects.currentItems[0];
    }

    private void SetUpItems(Dictionary<string, RoomData> rooms)
    {
        Dictionary<string, HiddenObjects.Item> items = configuration.hiddenObject.items;
        
        hiddenObjects.availableItems.Clear();
        
        foreach (HiddenObjects.Item item in items.Values)
        {
            // An item counts only if its room is in the given set and unlocked; with just
            // reception passed, only unlocked reception items are added.
            if (rooms.ContainsKey(item.roomId) && rooms[item.roomId].unlocked)
            {
                hiddenObjects.availableItems.Add(item);
            }
        }
    }

    protected override void CurrentItemFound()
    {
        // Clearing first cancels a pending find-hint timer so it cannot fire after the item is
        // found.
        tutorialHiddenObjectView.ClearAllHints();
        tutorialHiddenObjectView.ClearAllTimers();
        _amountItemsFound++;
        dispatcher.Dispatch(EventId.HO_COLLECT_CURRENT_ITEM);
        dispatcher.Dispatch(EventId.HO_ITEM_FOUND);
        
        view.SetAllLocationsInactive();
        view.ClearAskForItem();
        
        //On first found initialize next item search
        if (_amountItemsFound == 1)
        {
            StartSearchForNextItem();
            // StartSearchForNextItem skips the asker timer once the count is 1; OnPopupClose
            // starts it after the popup status changes.
            dispatcher.AddListener(EventId.UI_POPUP_STATUS_CHANGED, OnPopupClose);
        }
        //On second found exit building
        else
        {
            // Final find: hints are cleared, the camera returns to the overview, input is locked,
            // and the alert begins.
            ClearHints();
            tutorialHiddenObjectView.MoveCameraOut();
            tutorialHiddenObjectView.SetCameraInput(false);
            dispatcher.Dispatch(EventId.ALERT_START_ALERT);
        }
    }

    protected override void StartSearchForNextItem()
    {
        base.StartSearchForNextItem();
        
        // Only the very first search starts the asker timer here; the second waits for
        // OnPopupClose.
        if (_amountItemsFound == 0)
        {
            StartItemAskHintTimer();
        }
    }

    private void StartItemAskHintTimer()
    {
        Debug.LogFormat("[TutorialHiddenObjectMediator] Initializing item ask hint delay={0}", ITEM_ASK_HINT_DURATION);
        // ClearHints stops all coroutines, so it must run before the new timer starts or it would
        // cancel it.
        ClearHints();
        tutorialHiddenObjectView.StartAskerHintTimer(ITEM_ASK_HINT_DURATION, tutorialHiddenObjectView.ShowAskerHint);
    }

    private void OnPopupClose()
    {
        // Removed on first call, so the asker timer is re-armed only once per first find.
        dispatcher.RemoveListener(EventId.UI_POPUP_STATUS_CHANGED, OnPopupClose);
        StartItemAskHintTimer();
    }

    protected override void OnSearchStarted()
    {
        base.OnSearchStarted();
        
        Debug.LogFormat("[TutorialHiddenObjectMediator] Initializing item find hint delay={0}", ITEM_FIND_HINT_DURATION);
        // Throws if the current item is not in _itemMap; the key is the location id later handed
        // to ShowFindHint.
        KeyValuePair<int, HiddenObjects.Item> itemToFind = _itemMap.First(arg => arg.Value.id == hiddenObjects.currentItem.id);
        // Also cancels any pending asker timer before the find-hint timer starts.
        ClearHints();
        tutorialHiddenObjectView.StartTimer(ITEM_FIND_HINT_DURATION, () =>
        {
            tutorialHiddenObjectView.ShowFindHint(itemToFind.Key);
        });

        // For the second item the camera is unlocked and the swipe hint shown, setting the state
        // that a downward swipe clears.
        if (_amountItemsFound == 1)
        {
            tutorialHiddenObjectView.SetCameraInput(true);
            tutorialHiddenObjectView.ShowSwipingHint();
        }
    }

    private void ClearHints()
    {
        tutorialHiddenObjectView.ClearAllHints();
        tutorialHiddenObjectView.ClearAllTimers();
    }
}
