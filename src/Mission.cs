/*
 * Holds the current mission's selections, the random pools they can be drawn from, and short
 * histories of recent locations, scenes and caught gangsters.
 */
using System.Collections.Generic;
using System.Linq;

public class Mission
{
    /// <summary>
    /// Cap on gangstersCaught; AddRecentGangster drops the oldest entries above it.
    /// </summary>
    public const int AMOUNT_RECENT_GANGSTERS = 5;

    public MissionVehicleId selectedVehicle;
    public CharacterId selectedMissionGangster;
    public bool shouldSpawnNewGangster;

    public List<MissionLocationData> recentLocations = new List<MissionLocationData>();
    /// <summary>
    /// Builds a new id list on every read, in the order of recentLocations.
    /// </summary>
    public List<string> recentLocationIds => recentLocations.Select((arg) => arg.id).ToList();
    public List<string> recentSceneIds = new List<string>();
    public List<string> suggestedSceneIds = new List<string>();

    public Configuration.Mission.MissionScene selectedScene = new Configuration.Mission.MissionScene();

    public PoliceCarId selectedPoliceCar = PoliceCarId.Cruiser;
    public SceneryId selectedScenery = SceneryId.NYC;
    public CharacterId selectedPoliceCarDriver = CharacterId.Pam;
    public GangsterCarId selectedGangsterCar = GangsterCarId.Truck;
            
    public RandomList<CharacterId> availablePoliceCarDrivers = new RandomList<CharacterId>(CharacterIdExtensions.COPS_REGULAR);
    public RandomList<CharacterId> availableGangsters = new RandomList<CharacterId>(CharacterIdExtensions.GANGSTERS);
    public RandomList<GangsterCarId> availableGangsterCars = new RandomList<GangsterCarId>(new List<GangsterCarId>() { GangsterCarId.Buick, GangsterCarId.Chevy, GangsterCarId.Truck, GangsterCarId.Van });

    public List<SceneryId> suggestedSceneries = new List<SceneryId>();

    public List<CharacterId> gangstersCaught = new List<CharacterId>();

    /// <summary>
    /// Appends the id and trims from the front, keeping the five most recent catches: with five
    /// stored, adding a sixth removes index 0, the oldest. The same id may appear more than once,
    /// and every call sets shouldSpawnNewGangster.
    /// </summary>
    public void AddRecentGangster(CharacterId id)
    {
        gangstersCaught.Add(id);
        while (gangstersCaught.Count > AMOUNT_RECENT_GANGSTERS)
        {
            gangstersCaught.RemoveAt(0);
        }

        shouldSpawnNewGangster = true;
    }
}
