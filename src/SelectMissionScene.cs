/*
 * Chooses the next mission scene for the selected vehicle. Among the unlocked scenes for that
 * vehicle it prefers ones not played recently and picks one at random. A queued suggestion takes
 * precedence over that pick. The result is stored in the mission model and recorded as recent.
 */
using System.Linq;
using DorteTro.Shared.Extensions;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

public class SelectMissionScene : EventCommand
{
    [Inject]
    public House house { get; set; }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        // Collects the configured mission ids whose scene is unlocked and whose vehicle equals the
        // selected one. If there are none, nothing is selected.
        var unlockedMissionsForVehicles = configuration.mission.idMissionSceneMap.Keys.ToList().FindAll(obj => configuration.mission.idMissionSceneMap[obj].unlocked && configuration.mission.idMissionSceneMap[obj].vehicle == mission.selectedVehicle);
        if (unlockedMissionsForVehicles.Count == 0)
        {
            Debug.LogError("[SelectMissionScene] Unable to select scene. No unlocked scenes available.");
            return;
        }

        var availableMissionsForVehicles = unlockedMissionsForVehicles.FindAll(obj => !mission.recentSceneIds.Contains(obj));
        // When every candidate was played recently, the history is cleared and the full unlocked
        // set is used again, so the cycle restarts.
        if (availableMissionsForVehicles.Count == 0)
        {
            mission.recentSceneIds.Clear();
            availableMissionsForVehicles = unlockedMissionsForVehicles;
        }

        availableMissionsForVehicles.Shuffle();
        var missionId = availableMissionsForVehicles[0];


        Debug.LogWarning("suggested mission count: " + mission.suggestedSceneIds.Count);
        // A queued suggestion replaces the random pick without these checks and is taken from the
        // front of the queue.
        if (mission.suggestedSceneIds.Count > 0)
        {
            Debug.LogWarning("use suggested mission: " + mission.suggestedSceneIds[0]);
            missionId = mission.suggestedSceneIds[0];
            mission.suggestedSceneIds.RemoveAt(0);
        }
        Debug.LogWarning("suggested mission count after: " + mission.suggestedSceneIds.Count);

        mission.selectedScene = configuration.mission.idMissionSceneMap[missionId];
        // The chosen id joins the recent list, suggested ones included.
        mission.recentSceneIds.Add(missionId);
        



        Debug.LogFormat("[SelectMissionScene::Execute] Selected mission with id={0} scene={1}", mission.selectedScene.id, mission.selectedScene.name);
    }
}
