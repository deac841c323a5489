/*
 * Applies a bought package to the player. It records the package id and adds each of the package's
 * unlock ids that the user does not own yet. For each new id it queues a matching scenery as a
 * suggestion, selects a matching police car, and opens a matching hidden-object room for
 * unveiling. It then dispatches a save and clears the pending package.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;

public class AddPackage : EventCommand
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
        // Without a pending package the command only logs, and nothing is saved.
        if (purchase.packageToAdd == null)
        {
            Debug.LogErrorFormat("[AddPackage] No package to add");
            return;
        }

        var packageId = purchase.packageToAdd.id;
        Debug.LogFormat("[AddPackage] Adding package with id={0}", packageId);

        // An already owned package is only logged. Its unlocks are still walked, so any ids
        // missing from the user state are added.
        if (userState.purchases.boughtPackages.Contains(packageId))
        {
            Debug.LogWarningFormat("[AddPackage] User already owns package id={0}", packageId);
        }
        else
        {
            userState.purchases.boughtPackages.Add(packageId);
        }

        List<SceneryId> sceneryIds = SceneryIdExtensions.GetIds();
        List<PoliceCarId> policeCarIds = PoliceCarIdExtensions.GetIds();

        // Only ids the user does not own yet cause side effects. If several of them are police
        // cars, the last one in the list ends up selected.
        foreach (var unlockId in purchase.packageToAdd.unlockedIds)
        {
            if (!userState.purchases.unlockedIds.Contains(unlockId))
            {
                userState.purchases.unlockedIds.Add(unlockId);

                foreach (var sceneId in sceneryIds)
                {
                    if (sceneId.ToUnlockId() == unlockId)
                    {
                        mission.suggestedSceneries.Add(sceneId);
                        break;
                    }
                }

                foreach (var carId in policeCarIds)
                {
                    if (carId.ToUnlockId() == unlockId)
                    {
                        mission.selectedPoliceCar = carId;
                        break;
                    }
                }

                // A bought room opens in the house with its unveil animation.
                if (configuration.hiddenObject.rooms.ContainsKey(unlockId))
                {
                    configuration.hiddenObject.rooms[unlockId].unlocked = true;
                    house.roomsToUnveil.Add(unlockId);
                }

            }
        }        dispatcher.Dispatch(EventId.SAVE_USER_STATE);

        // After this, a later dispatch finds no package and stops at the null check.
        purchase.packageToAdd = null;
    }
}
