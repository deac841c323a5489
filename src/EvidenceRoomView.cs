/*
 * Shows as many placed loot objects of each type as the user owns and hides the rest of that type.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class EvidenceRoomView : View
{
    public List<GameObject> donats;
    public List<GameObject> dollars;
    public List<GameObject> gold;
    public List<GameObject> paintings;

    public void Setup(UserState userState)
    {
        SetLoot(LootTypeId.Donuts, userState.donuts);
        SetLoot(LootTypeId.Dollars, userState.dollars);
        SetLoot(LootTypeId.Goldbars, userState.goldbars);
        SetLoot(LootTypeId.Paintings, userState.paintings);
    }

    private void SetLoot(LootTypeId lootType, int count)
    {
        // A loot type not handled by the switch keeps this empty list, so nothing changes for it.
        List<GameObject> items = new List<GameObject>();

        switch (lootType)
        {
            case LootTypeId.Donuts :
                items = donats;
                break;
            case LootTypeId.Dollars :
                items = dollars;
                break;
            case LootTypeId.Goldbars :
                items = gold;
                break;
            case LootTypeId.Paintings :
                items = paintings;
                break;
        }

        // Turns on the first count items and turns off the rest. A count above the list size shows
        // every item, and zero or less hides them all. Example: three painting objects and a count
        // of 2 show items 0 and 1 and hide item 2.
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i];

            if (i < count)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }
    }
}
