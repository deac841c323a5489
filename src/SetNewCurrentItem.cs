/*
 * Makes the first entry of currentItems the current item. With an empty list, it only logs a
 * warning and leaves the current item unchanged. Because CollectCurrentItem removes the collected
 * item, each call moves on to the next drawn item.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class SetNewCurrentItem : EventCommand
{
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public ConfigService configService { get; set; }

    public override void Execute()
    {
        Debug.Log("[DrawNewCurrentItem::Execute] Drawing new current item");

        if (hiddenObjects.currentItems.Count == 0) {
            Debug.LogWarningFormat("[DrawNewCurrentItem::Execute] Failed to draw new item, no currentItems available");
            return;
        }
        
        hiddenObjects.currentItem = hiddenObjects.currentItems[0];
    }
}
