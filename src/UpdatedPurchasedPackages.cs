/*
 * Reapplies the unlocks of every package the user has bought, using the configured package
 * contents. It reopens owned rooms, adds any unlock ids missing from the user state and queues
 * newly added rooms for unveiling. It saves only when something was added.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;

public class UpdatedPurchasedPackages : EventCommand
{
    [Inject]
    public Purchase purchase { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public House house { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Mission mission { get; set; }

    public override void Execute()
    {
        Debug.Log("[UpdatedPurchasedPackages] Updating purchased packages");
        var didUpdateUserState = false;
        foreach (var packageId in userState.purchases.boughtPackages)
        {
            var packages = configuration.purchases.packages.FindAll(obj => obj.id == packageId);

            // A package id with no config entry is logged and skipped. With several matches it is
            // also logged, but the first match is used.
            if (packages.Count != 1)
            {
                Debug.LogFormat("[UpdatedPurchasedPackages] Failed to find package with id={0}", packageId);
                if (packages.Count == 0)
                {
                    continue;
                }
            }

            var package = packages[0];
            
            foreach (var unlockId in package.unlockedIds)
            {
                // Rooms come from the config locked on every start, so owned ones are opened again.
                bool isRoom = configuration.hiddenObject.rooms.ContainsKey(unlockId);
                if (isRoom)
                {
                    configuration.hiddenObject.rooms[unlockId].unlocked = true;
                }

                // Only ids new to the user state queue a room unveil and mark the state for
                // saving. A repeat start therefore reopens rooms without replaying their
                // animations.
                if (!userState.purchases.unlockedIds.Contains(unlockId))
                {
                    userState.purchases.unlockedIds.Add(unlockId);
                    if (isRoom)
                    {
                        house.roomsToUnveil.Add(unlockId);
                    }
                    Debug.LogFormat("[UpdatedPurchasedPackages] Updating package={0} id={1}", packageId, unlockId);
                    didUpdateUserState = true;
                }
            }
        }

        // No save is dispatched when every unlock was already recorded.
        if (didUpdateUserState)
        {
            dispatcher.Dispatch(EventId.SAVE_USER_STATE);
        }
    }
}
