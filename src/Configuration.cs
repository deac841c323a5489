/*
 * Groups game tuning read from a ConfigService into three parts: hidden-object settings and
 * content, mission timings and scenes, and purchase packages. Each part has a static
 * FromConfigService that builds a fresh object and reads global values, passing a default to each
 * lookup. The values assigned there replace the field initializers, and those defaults can differ
 * from them: hiddenObjectTimeoutMin defaults to 60, while the field starts at 0. MissionScene and
 * Package parse themselves from LitJson data.
 */
using System.Collections.Generic;
using System.Linq;

public class Configuration
{
    public Mission mission = new Mission();
    public HiddenObject hiddenObject = new HiddenObject();
    public Purchase purchases = new Purchase();

    public class HiddenObject
    {
        public float timeoutMin;
        public float timeoutMax;
        public int amountItemsSpawnMin = 5;
        public int amountItemsSpawnMax = 5;
        public int itemHistoryLength = 5;

        // ----------------------------------------------------------------------
        // Room/Item/Collection
        // ----------------------------------------------------------------------
        public Dictionary<string, RoomData> rooms = new Dictionary<string, RoomData>();
        public Dictionary<string, HiddenObjects.Item> items = new Dictionary<string, HiddenObjects.Item>();
        public Dictionary<string, List<string>> collections = new Dictionary<string, List<string>>();
        public List<int> drawProbabilities = new List<int>();

        /// <summary>
        /// Filters the rooms on their unlocked flag and returns their ids in the dictionary's
        /// enumeration order; an empty map, or one with no unlocked room, gives an empty list.
        /// </summary>
        public List<string> GetUnlockedRoomIds()
        {
            return rooms.Values.ToList()
                                .FindAll(obj => obj.unlocked)
                                .Select(arg => arg.id)
                                .ToList();
        }

        // ------------------------
        // Service data
        // ------------------------
        public static HiddenObject FromConfigService(ConfigService service)
        {
            var result = new HiddenObject();

            result.rooms = service.GetRooms();
            result.items = service.GetItems();
            result.collections = service.GetCollections();
            result.drawProbabilities = service.GetDrawProbabilities();
            // Both spawn bounds default to 5, giving equal bounds when the service returns the
            // defaults.
            result.amountItemsSpawnMin = service.GetGlobalInt("amountItemsSpawnMin", 5);
            result.amountItemsSpawnMax = service.GetGlobalInt("amountItemsSpawnMax", 5);
            result.timeoutMin = service.GetGlobalFloat("hiddenObjectTimeoutMin", 60f);
            result.timeoutMax = service.GetGlobalFloat("hiddenObjectTimeoutMax", 180f);
            result.itemHistoryLength = service.GetGlobalInt("hiddenObjectItemHistoryLength", 5);

            return result;
        }
    }

    public class Mission
    {
        /// <summary>
        /// FromConfigService passes 15 as the default for the minimum, so a Mission built from the
        /// service with default values gets 15 and 15, not the 10 and 15 set here.
        /// </summary>
        public float missionTravelTimeoutMin = 10f;
        public float missionTravelTimeoutMax = 15f;
        public float fireFightDuration = 10f;
        public float catRescueDuration = 5f;
        public float heliFireFightDuration = 10f;
        public float boatFireFightDuration = 10f;

        // ------------------------
        // Mission
        // ------------------------
        public Dictionary<string, MissionScene> idMissionSceneMap = new Dictionary<string, MissionScene>();

        /// <summary>
        /// The five sceneries sit in a RandomList that FromConfigService never assigns, so every
        /// Mission config keeps this set.
        /// </summary>
        public RandomList<SceneryId> availableSceneries =
            new RandomList<SceneryId>(new List<SceneryId>()
            {
                SceneryId.City,
                SceneryId.Countryside,
                SceneryId.Florida,
                SceneryId.Forest,
                SceneryId.Night,
            });

        /// <summary>
        /// FromConfigService also leaves these six police cars as set by this initializer.
        /// </summary>
        public List<PoliceCarId> availablePoliceCars =
            new List<PoliceCarId>()
            {
                PoliceCarId.Beetle,
                PoliceCarId.Bus,
                PoliceCarId.CompactBus,
                PoliceCarId.Cruiser,
                PoliceCarId.SUV,
                PoliceCarId.Jeep
            };


        // ------------------------
        // Service data
        // ------------------------
        public static Mission FromConfigService(ConfigService service)
        {
            var result = new Mission()
            {
                missionTravelTimeoutMin = service.GetGlobalFloat("missionTravelTimeoutMin", 15f),
                missionTravelTimeoutMax = service.GetGlobalFloat("missionTravelTimeoutMax", 15f),
                fireFightDuration = service.GetGlobalFloat("fireFightDuration", 10f),
                catRescueDuration = service.GetGlobalFloat("catRescueDuration", 5f),
                heliFireFightDuration = service.GetGlobalFloat("heliFireFightDuration", 10f),
                boatFireFightDuration = service.GetGlobalFloat("boatFireFightDuration", 10f)
            };

            result.idMissionSceneMap = service.GetMissionScenes();

            return result;
        }

        public class MissionScene
        {
            public string id;
            public string name;
            public MissionVehicleId vehicle;
            public bool unlocked;

            /// <summary>
            /// Reads four fields by key from a JSON object. vehicle goes through Enum.Parse without
            /// ignoring case, so text that is neither a member name in exact case nor a number
            /// throws ArgumentException.
            /// </summary>
            public static MissionScene FromJsonData(LitJson.JsonData data)
            {
                MissionScene result = new MissionScene();

                result.id = (string)data["id"];
                result.name = (string)data["name"];
                result.vehicle = (MissionVehicleId)System.Enum.Parse(typeof(MissionVehicleId), (string)data["vehicle"]);
                // The explicit casts need matching JSON value types: strings for id and name and a
                // boolean for unlocked.
                result.unlocked = (bool)data["unlocked"];

                return result;
            }
        }

    }

    public class Purchase
    {
        public List<Package> packages = new List<Package>();

        // ------------------------
        // Service data
        // ------------------------
        public static Purchase FromConfigService(ConfigService service)
        {
            var result = new Purchase();

            result.packages = service.GetPurchasePackages();

            return result;
        }

        public class Package
        {
            /// <summary>
            /// storeId is always read from this one key.
            /// </summary>
            private const string KEY_STORE_ID = "storeIdGoogle";

            public string id;
            public string storeId;
            public List<string> unlockedIds = new List<string>();
            public List<string> unlockedPackages = new List<string>();
            public List<string> suggestedMissions = new List<string>();

            /// <summary>
            /// Builds a package from a JSON object: id and storeId by string cast, then three id
            /// lists from JSON arrays, storing the ToString text of each element.
            /// </summary>
            public static Package FromJson(LitJson.JsonData data)
            {
                Package result = new Package()
                {
                    id = (string) data["id"],
                    storeId = (string) data[KEY_STORE_ID]
                };

                // This list gets no IsArray check. The two lists below do, and they are skipped
                // and stay empty when their value is not an array.
                foreach (var boolId in data["unlockedIds"])
                {
                    result.unlockedIds.Add(boolId.ToString());
                }

                if (data["unlockedPackages"].IsArray)
                {
                    foreach (var package in data["unlockedPackages"])
                    {
                        result.unlockedPackages.Add(package.ToString());
                    }
                }

                if (data["suggestedMissions"].IsArray)
                {
                    foreach (var mission in data["suggestedMissions"])
                    {
                        result.suggestedMissions.Add(mission.ToString());
                    }
                }

                return result;
            }
        }
    }
}
