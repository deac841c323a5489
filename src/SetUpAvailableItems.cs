/*
 * Rebuilds the hidden-object item pool from the configuration, keeping only the items whose room
 * exists and is unlocked.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DorteTro.Shared.Extensions;

public class SetUpAvailableItems : EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[SetupAvailableItems::Execute] Setting up available items ...");

        var items = configuration.hiddenObject.items;
        var rooms = configuration.hiddenObject.rooms;

        // The pool is cleared first so repeated runs replace it rather than add duplicates. An
        // item whose room id is not configured is skipped.
        hiddenObjects.availableItems.Clear();

        foreach (var item in items.Values)
        {
            if (rooms.ContainsKey(item.roomId) && rooms[item.roomId].unlocked)
            {
                hiddenObjects.availableItems.Add(item);
            }
        }

        Debug.LogFormat("[SetupAvailableItems::Execute] Added {0} items", hiddenObjects.availableItems.Count);
    }
}
