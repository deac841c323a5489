/*
 * Records the current hidden item as collected. It adds the item to its room's collection,
 * upgrades that collection once every configured item is present, removes the item from the active
 * set, appends it to a bounded history and saves.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class CollectCurrentItem : EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[CollectCurrentItem::Execute] Collecting current item");

        // Add item to collection
        string collectionId = hiddenObjects.currentItem.roomId;
        userState.AddItemToCollection(hiddenObjects.currentItem.id, collectionId);

        // Check if collection is completed and upgrade it if so
        UserState.Collection collection = userState.collections.Find(obj => obj.id == collectionId);
        var collectionMapping = configuration.hiddenObject.collections;

        // Checks the configured item list for this collection, so collected ids that are not in
        // the configuration don't affect the result.
        bool allItemsInCollection = true;
        foreach (string itemId in collectionMapping[collectionId]) {
            if (!collection.collectedItems.Contains(itemId)) {
                allItemsInCollection = false;
                break;
            }
        }

        if (allItemsInCollection) {
            // The level is capped at 3, and the collected list is emptied so the collection
            // restarts with no items. Completing it again at level 3 keeps level 3.
            collection.upgradeLevel++;
            collection.upgradeLevel = Mathf.Min(collection.upgradeLevel, 3);
            collection.collectedItems.Clear();

            Debug.LogFormat("[CollectCurrentItem::Execute] Upgraded collection id={0} to level={1}", collection.id, collection.upgradeLevel);
        }

        // Remove item from current item set
        hiddenObjects.currentItems.Remove(hiddenObjects.currentItem);

        // Keep track of item which have been collected
        hiddenObjects.itemHistory.Add(hiddenObjects.currentItem.id);

        // Drops the oldest entries first. Example: itemHistoryLength 5 with 6 entries removes one.
        // The Count > 0 check stops the loop at an empty list when the length is negative.
        while (hiddenObjects.itemHistory.Count > 0 && hiddenObjects.itemHistory.Count > configuration.hiddenObject.itemHistoryLength) {
            hiddenObjects.itemHistory.RemoveAt(0);
        }

        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
    }
}
