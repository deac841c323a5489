/*
 * Rebuilds the mission's available sceneries and police cars. Each list starts from a fixed free
 * set, then gains every purchased item whose unlock id the user owns.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

public class UnlockPurchases : EventCommand
{

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[UnlockPurchases] Unlocking purchases");

        var sceneryIds = SceneryIdExtensions.GetIds();
        // A new list on each run starts from the four free sceneries. An owned id such as
        // sceneryFlorida finds Florida already present, so nothing is added.
        configuration.mission.availableSceneries = new RandomList<SceneryId>(new List<SceneryId> {
            SceneryId.Florida,
            SceneryId.Night,
            SceneryId.City,
            SceneryId.Forest,
        });
        foreach (var id in sceneryIds)
        {
            if (userState.purchases.unlockedIds.Contains(id.ToUnlockId()))
            {
                if (!configuration.mission.availableSceneries.Contains(id))
                {
                    configuration.mission.availableSceneries.Add(id);
                }
            }
        }

        var policeCarIds = PoliceCarIdExtensions.GetIds();
        // Cars follow the same pattern: five free cars, then each owned car not already in the
        // list.
        configuration.mission.availablePoliceCars = new List<PoliceCarId> { PoliceCarId.Beetle, PoliceCarId.Bus, PoliceCarId.CompactBus, PoliceCarId.Cruiser, PoliceCarId.SUV };
        foreach (var id in policeCarIds)
        {
            if (userState.purchases.unlockedIds.Contains(id.ToUnlockId()))
            {
                if (!configuration.mission.availablePoliceCars.Contains(id))
                {
                    configuration.mission.availablePoliceCars.Add(id);
                }
            }
        }
    }
}
