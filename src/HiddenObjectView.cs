/*
 * View that finds Room-tagged objects, registers unlocked rooms by id, and numbers their locations
 * into one flat list in which each location's id equals its index. It relays location touches and
 * room search starts as its own events for the mediator. Items are instantiated from Resources by
 * id and either placed into a location or handed to a room's asker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.mediation.impl;
using UnityEngine;

public class HiddenObjectView : View
{
    public Action<int> onLocationTouched = a => {};
    public Action onSearchStarted = () => {};

    public Dictionary<string, HiddenObjectRoomController> idRoomMap = new Dictionary<string, HiddenObjectRoomController>();
    public List<HiddenObjectLocation> locations = new List<HiddenObjectLocation>();

    public void SetUpRooms(Dictionary<string, RoomData> roomData)
    {
        Debug.Log("[HiddenObjectView::SetUpRooms] Setting up rooms");
        // Clearing unhooks the old location handlers and empties the list, so ids restart at 0.
        ClearLocations();

        GameObject[] roomObjects = GameObject.FindGameObjectsWithTag("Room");
        int locationCount = 0;

        string debugMessage = "[HiddenObjectView::GetRooms] Rooms added: ";
        string separator = string.Empty;

        foreach (GameObject roomGo in roomObjects)
        {
            HiddenObjectRoomController controller = roomGo.GetComponent<HiddenObjectRoomController>();
            if (controller == null)
            {
                continue;
            }

            // Every Room-tagged object with a controller must also carry a RoomId.
            string roomId = roomGo.GetComponent<RoomId>().id;
            // Every room with a controller gets this handler once, locked rooms included; only
            // unlocked rooms add locations.
            controller.onSearchStarted -= OnSearchStarted;
            controller.onSearchStarted += OnSearchStarted;

            if (RoomIsUnlocked(roomData, roomId))
            {
                foreach (HiddenObjectLocation objLoc in controller.locations)
                {
                    locations.Add(objLoc);
                    // Ids are assigned sequentially across rooms: a first room with 3 locations
                    // gets 0–2, and the next room starts at 3. SetItem and SetLocationActive rely
                    // on id == index.
                    objLoc.id = locationCount;
                    objLoc.roomId = roomId;
                    objLoc.onLocationTouched += OnLocationTouched;

                    locationCount++;
                }

                // Only unlocked rooms enter idRoomMap, so AskForItem for any other room id throws
                // KeyNotFoundException.
                idRoomMap[roomId] = controller;
                debugMessage += separator + roomId;
                separator = ", ";
            }
        }

        Debug.Log(debugMessage);
    }

    private static bool RoomIsUnlocked(Dictionary<string, RoomData> roomData, string id)
    {
        // A room missing from the data counts as locked.
        return roomData.ContainsKey(id) && roomData[id].unlocked;
    }

    private void ClearLocations()
    {
        ResetLocations();
        foreach (HiddenObjectLocation hol in locations)
        {
            hol.onLocationTouched -= OnLocationTouched;
        }

        locations.Clear();
    }

    public void ResetLocations()
    {
        foreach (HiddenObjectLocation hol in locations)
        {
            hol.Reset();
        }
    }

    public List<LocationData> GetLocations()
    {
        // A new list is returned, so the mediator can shuffle it and remove entries without
        // affecting locations.
        return locations.Select(obj => obj.ToData()).ToList();
    }

    private void ClearRooms()
    {
        foreach (HiddenObjectRoomController cont in idRoomMap.Values)
        {
            cont.onSearchStarted -= OnSearchStarted;
        }

        idRoomMap.Clear();
    }


    public void SetItem(int locationId, string itemId)
    {
        // CreateItem builds a new instance for each call.
        locations[locationId].SetItem(CreateItem(itemId));
    }

    private static HiddenObjectItem CreateItem(string itemId)
    {
        UnityEngine.Object gameObjectResource = Resources.Load(HiddenObjectItem.GetResourcePath(itemId));
        GameObject gameObject = Instantiate(gameObjectResource) as GameObject;

        return gameObject.GetComponent<HiddenObjectItem>();
    }

    public void AskForItem(string itemId, string roomId)
    {
        idRoomMap[roomId].AskForItem(CreateItem(itemId));
    }

    public void ClearAskForItem()
    {
        foreach (HiddenObjectRoomController room in idRoomMap.Values)
        {
            room.ClearAskForItem();
        }
    }

    public void SetLocationActive(int locationIndex)
    {
        // Out of range only logs; the loop below then matches no index and switches every location
        // off.
        if (locationIndex >= locations.Count)
        {
            Debug.LogWarningFormat("[HiddenObjectView::SetLocationActive] Index out of range {0} >= {1}", locationIndex, locations.Count);
        }

        for (int i = 0; i < locations.Count; i++)
        {
            locations[i].SetTouchActive(i == locationIndex);
        }
    }

    public void SetAllLocationsInactive()
    {
        foreach (HiddenObjectLocation loc in locations)
        {
            loc.SetTouchActive(false);
        }
    }

    public void OnLocationTouched(int id)
    {
        onLocationTouched(id);
    }

    public void OnSearchStarted()
    {
        onSearchStarted();
    }
}
