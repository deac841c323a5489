/*
 * Builds a new set of current items by weighted random drawing without replacement, skipping items
 * in the recent history. If every item is in the history, all available items become eligible
 * again. Each item's weight is the draw probability for its room's collection upgrade level,
 * clamped to the last configured level.
 */
using strange.extensions.command.impl;
using UnityEngine;
using System.Collections.Generic;
using System;

public class InitializeNewItemSet : EventCommand {
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute() {
        Debug.Log("[InitializeNewItemSet::Execute] Initializing new item set");

        hiddenObjects.currentItems.Clear();

        var filteredItems = new List<HiddenObjects.Item>(hiddenObjects.availableItems.FindAll(obj => !hiddenObjects.itemHistory.Contains(obj.id)));

        if (filteredItems.Count == 0) {
            Debug.LogError("[InitializeNewItemSet::Execute] Failed to filter items with history. Using all items instead.");
            filteredItems = new List<HiddenObjects.Item>(hiddenObjects.availableItems);
        }

        var drawProbabilities = configuration.hiddenObject.drawProbabilities;
        int total = 0;

        // sum holds running totals. Example: weights 5, 3 and 2 give sums 5, 8 and 10 with total
        // 10, and r = 6 finds the first sum above 6 at index 1. So each draw picks each remaining
        // item with chance weight / total.
        var sum = new List<int>();
        var drawProbabilityPerItem = new List<int>();
        foreach (HiddenObjects.Item item in filteredItems) {
            int collectionUpgradeLevel = userState.GetCollectionUpgradeLevel(item.roomId);
            collectionUpgradeLevel = Math.Min(collectionUpgradeLevel, drawProbabilities.Count - 1);
            int prob = drawProbabilities[collectionUpgradeLevel];
            drawProbabilityPerItem.Add(prob);
            total += prob;
            sum.Add(total);
        }

        // Unity's integer Range excludes the maximum, so min 3 and max 6 give 3, 4 or 5 items, or
        // fewer if the eligible list runs out first.
        var amountItems = UnityEngine.Random.Range(configuration.hiddenObject.amountItemsSpawnMin, configuration.hiddenObject.amountItemsSpawnMax);
        var rand = new System.Random();

        for (int i = 0; i < amountItems && filteredItems.Count > 0; i++) {
            int r = rand.Next(total);
            int idx = sum.FindIndex(obj => obj > r);

            HiddenObjects.Item item = filteredItems[idx];

            hiddenObjects.currentItems.Add(item);

            total -= drawProbabilityPerItem[idx];
            // The running totals after the drawn item drop by its weight, as if it had never been
            // in the list.
            for (int j = idx + 1; j < sum.Count; j++) {
                sum[j] -= drawProbabilityPerItem[idx];
            }

            filteredItems.RemoveAt(idx);
            sum.RemoveAt(idx);
            drawProbabilityPerItem.RemoveAt(idx);
        }
    }
}
