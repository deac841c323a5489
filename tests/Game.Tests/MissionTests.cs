/*
 * Drives patrol missions end to end through GameHost's simulated engine and checks what the player
 * would see and what gets saved. StartGame registers the shared art as resources and gives each
 * named scene a content builder, PlaceMissionScene. Load then loads the scene additively, so that
 * builder runs and fills the fields view, car, carTouch, finished, driver and root. Each test
 * places its locations through PlaceLocation with a per-test setUp, loads, and then feeds
 * arrivals, touches, trigger contacts and elapsed seconds through Engine. Because root and the
 * other scene fields are overwritten on every scene load, they always refer to the most recently
 * loaded mission scene.
 */
using System;
using System.Linq;
using DorteTro.Shared.Pool;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameHost;

/// <summary>
/// Patrol missions: the mission scene's objects and the cars' and scenery's art placed as the host
/// places them, a scene loaded as the station loads it, then touches, contacts and frames.
/// </summary>
public class MissionTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own data folder and saved
    /// profile.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();
    /// <summary>
    /// A one-second mono clip (44100 samples at 44100 Hz, not streamed) registered under
    /// AudioId.TruckAlarm, so the siren test can find it by reference among the audio service's
    /// sources.
    /// </summary>
    private readonly AudioClip alarm = AudioClip.Create("alarm", 44100, 1, 44100, false);

    /// <summary>
    /// These fields stay null until a mission scene loads; PlaceMissionScene assigns them on every
    /// load, so after a second scene loads they point at that scene's objects.
    /// </summary>
    private MissionView view;
    private PoliceCarController car;
    private TouchTrigger carTouch;
    private FinishedMissionView finished;
    private PoliceCarDriverView driver;
    private Transform root;

    /// <summary>
    /// Reads only the first joint, which is the only one PlaceCarArt builds; an empty array would
    /// throw here.
    /// </summary>
    private static float Motor(WheelJoint2D[] joints) => joints[0].motor.motorSpeed;

    // ------------------------------------------------------------------
    // The host's part
    // ------------------------------------------------------------------

    /// <summary>
    /// Starts the game with the art in place; each scene's content places its mission locations
    /// (and what else the scene holds) under root once the scene loads.
    /// </summary>
    private void StartGame(params (string scene, Action place)[] scenes)
    {
        // The callback registers resources and scene content that the host uses when scenes load,
        // so it must be complete before any Load call.
        GameHost.Start(folder, () =>
        {
            var library = new GameObject("AudioLibrary").AddComponent<AudioLibrary>();
            // Ties the test clip to the truck alarm id so any sound played for that id can be
            // matched by reference.
            library.items.Add(new AudioLibrary.Item { id = AudioId.TruckAlarm, clip = alarm });
            Engine.AddResource("AudioLibrary", library.gameObject);
            PlaceCarArt("Prefabs/Vehicles/PoliceCars/cruiser");
            PlaceCarArt("Prefabs/Vehicles/GangsterCars/truck");
            PlaceSceneryArt();
            // The persistent UI scene gets the host's transition, which the scene-change tests
            // depend on when they leave for the station or the next mission.
            Engine.SetSceneContent("02_PersistentUI", () => GameHost.PlaceTransition());
            foreach (var each in scenes)
            {
                // each is a new variable on every iteration, so each lambda keeps its own scene's
                // place action rather than the last one.
                Engine.SetSceneContent(each.scene, () => PlaceMissionScene(each.place));
            }
        });
    }

    private static void Load(string scene)
    {
        // Loaded additively so the init and persistent UI scenes stay loaded alongside the
        // mission.
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        // The tests read view and selectedLocation straight after Load, so these steps have to let
        // the async load finish and the scene content run.
        Engine.Step(2);
    }

    /// <summary>
    /// A car prefab: the body with its wheel joint and collider, the truck's Spine skeleton under
    /// it, one wheel. Police and crook cars are built alike.
    /// </summary>
    private static void PlaceCarArt(string path)
    {
        var data = new GameObject("Car").AddComponent<VehicleData>();
        data.vehicleRigidbody = Add<Rigidbody2D>(data.transform, "Body");
        // The joint goes on the body, the object that also carries the box collider, so Arrive can
        // take the car's collider from the first wheel joint.
        data.wheelJoints = new[] { data.vehicleRigidbody.gameObject.AddComponent<WheelJoint2D>() };
        data.vehicleRigidbody.gameObject.AddComponent<BoxCollider2D>();
        // The Spine controller sits under the body and gets its own SkeletonAnimation; the tests
        // read animation names and skins from it.
        data.spineController = Add<TruckSpineController>(data.vehicleRigidbody.transform, "Spine");
        data.spineController.skeletonAnimation = data.spineController.gameObject.AddComponent<SkeletonAnimation>();
        var wheel = Add<TruckWheel>(data.vehicleRigidbody.transform, "Wheel");
        wheel.gameObject.AddComponent<BoxCollider2D>();
        wheel.gameObject.AddComponent<SpriteRenderer>();
        // The wheel carries a collider for puddle contacts and a SpriteRenderer whose enabled flag
        // the crash test checks.
        data.wheels = new[] { wheel.gameObject };
        Engine.AddResource(path, data.gameObject);
    }

    /// <summary>
    /// The NYC scenery: ground and foreground rows of 30-unit houses to the right and the
    /// mission track.
    /// </summary>
    private static void PlaceSceneryArt()
    {
        var house = new GameObject("House").AddComponent<SceneryElement>();
        house.width = 30;
        // House width is 30 units, the same width PlaceLocation gives a location's scenery.
        Engine.AddResource("Art/House", house.gameObject);

        var data = new GameObject("NYC").AddComponent<SceneryData>();
        // Two spawners of the same setup, both spawning houses to the right; the first becomes the
        // ground row and the second the foreground row.
        data.spawners = new[] { Add<SceneryElementSpawner>(data.transform), Add<SceneryElementSpawner>(data.transform) };
        foreach (var spawner in data.spawners)
        {
            spawner.direction = SceneryElementSpawner.Direction.Right;
            spawner.prefabs = new[] { house.gameObject };
        }
        data.groundSpawner = data.spawners[0];
        data.foregroundSpawner = data.spawners[1];
        data.missionTrack = Add<SceneryElement>(data.transform, "Track");
        var track = data.missionTrack.gameObject;
        track.AddComponent<MeshFilter>();
        track.AddComponent<MeshRenderer>();
        track.AddComponent<EdgeCollider2D>();
        var spline = track.AddComponent<BezierSpline>();
        // The track spline runs along y = 0 from x = 0 through 10 and 20 to 40, a flat 40-unit
        // curve for the mesh generator.
        spline.points = new[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(20, 0, 0), new Vector3(40, 0, 0) };
        track.AddComponent<SplineToMeshGenerator>().spline = spline;
        Engine.AddResource("Prefabs/Scenery/nyc", data.gameObject);
    }

    /// <summary>
    /// What a mission scene holds: the camera following the car, the police car's view and
    /// controller, the scenery, the mission view with its locations and the celebration.
    /// </summary>
    private void PlaceMissionScene(Action placeLocations)
    {
        root = new GameObject("Mission").transform;
        // The root stays inactive while it is built so Unity holds back Awake and OnEnable on
        // every added component until all references are wired; it is switched on as the last
        // step.
        root.gameObject.SetActive(false);

        var camera = Add<Camera>(root, "Main Camera");
        var follower = camera.gameObject.AddComponent<ObjectFollower>();
        // Only the x flag is set, so the camera tracks the car horizontally.
        follower.x = true;

        var carView = Add<PoliceCarView>(root);
        // Maps the cruiser id to the asset name "cruiser", the last part of the resource path
        // PlaceCarArt used.
        carView.carIdToAssetIdMap.Add(new PoliceCarView.PoliceCarIdAssetIdPair { carId = PoliceCarId.Cruiser, assetId = "cruiser" });
        var carConnector = carView.gameObject.AddComponent<PoliceCarConnector>();
        car = Add<PoliceCarController>(root);
        carConnector.carView = carView;
        carConnector.controller = car;
        carConnector.objectFollowers = new[] { follower };
        car.objectFollower = follower;
        car.touchTrigger = Add<BoxCollider2D>(root, "Car Touch").gameObject;
        carTouch = car.touchTrigger.AddComponent<TouchTrigger>();
        // The touch trigger forwards both press and release to the controller; the siren test
        // presses and releases this object.
        carTouch.onTouchEvent.AddListener(car.OnTouch);
        carTouch.onTouchReleasedEvent.AddListener(car.OnTouchReleased);
        // Speed table: Normal -300 with no alarm, Fast -500 and Nitro -800 with the alarm, Zero 0
        // standing. The tests read the motor speed back as -300 while driving, -800 under nitro
        // and 0 after arriving.
        car.speedData.Add(Speed(MissionVehicleController.Speed.Normal, -300, false, TruckSpineController.State.Drive));
        car.speedData.Add(Speed(MissionVehicleController.Speed.Fast, -500, true, TruckSpineController.State.DriveFast));
        car.speedData.Add(Speed(MissionVehicleController.Speed.Nitro, -800, true, TruckSpineController.State.DriveFast));
        car.speedData.Add(Speed(MissionVehicleController.Speed.Zero, 0, false, TruckSpineController.State.Stand));

        var driverSkeleton = Add<SkeletonAnimation>(root, "Driver");
        driver = Add<PoliceCarDriverView>(root);
        driver.skeletonAnimation = driverSkeleton;

        var sceneryView = Add<SceneryView>(root);
        // Maps the NYC scenery id to "nyc", the resource name PlaceSceneryArt registered.
        sceneryView.sceneryIdToAssetIdMap.Add(new SceneryView.SceneryIdAssetIdPair { sceneryId = SceneryId.NYC, assetId = "nyc" });

        var viewObject = new GameObject("Mission View");
        viewObject.transform.SetParent(root, false);
        viewObject.AddComponent<AspectRatioWidthScaler>();
        view = viewObject.AddComponent<MissionView>();
        view.mainCamera = camera;
        // The locations controller is a sibling under root, not a child of the mission view;
        // PlaceLocation adds every location to its list.
        view.locations = Add<MissionLocationsController>(root);

        var sceneryConnector = Add<SceneryConnector>(root);
        sceneryConnector.sceneryView = sceneryView;
        // The scenery follows the car view's transform and scrolls with a parallax root on the
        // camera.
        sceneryConnector.positionAnchor = carView.transform;
        sceneryConnector.parallaxScrollingRoot = camera.gameObject.AddComponent<ParallaxScrollingRoot>();
        sceneryConnector.missionView = view;

        finished = Add<FinishedMissionView>(root);
        // Both celebration parts start hidden; tests detect the finished state by content or
        // confetti becoming active.
        finished.content = Hidden(finished.transform, "Content");
        finished.confetti = Hidden(finished.transform, "Confetti");

        // Locations are placed while root is still inactive and after view and car exist, since
        // PlaceLocation reads both.
        placeLocations();
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds one row of the speed table: the motor speed, whether the alarm sounds and which truck
    /// animation state goes with it.
    /// </summary>
    private static PoliceCarController.SpeedData Speed(MissionVehicleController.Speed id, float motor, bool alarm, TruckSpineController.State state)
    {
        return new PoliceCarController.SpeedData { speedId = id, motorSpeed = motor, alarmActive = alarm, animationState = state };
    }

    /// <summary>
    /// A location with its hidden scenery, camera node, track container, blocker and the collider
    /// whose contact reports the car's arrival; the cut-scene is a component on it.
    /// </summary>
    private T PlaceLocation<T>(string id, Action<T> setUp = null) where T : MissionLocation
    {
        // The location object is named by its id and parented to root, so it only exists for the
        // scene being built.
        var location = Add<T>(root, id);
        location.id = id;
        location.scenery = Add<SceneryElement>(location.transform, "Scenery");
        location.scenery.width = 30;
        // The scenery starts hidden; the first drive test checks it shows up only after about 15
        // seconds of driving.
        location.scenery.gameObject.SetActive(false);
        location.cameraNode = Add<CameraNode>(location.transform);
        location.cameraNode.cameraSize = 8;
        // One camera node of size 8 also serves as the celebration node.
        location.celebrationCameraNode = location.cameraNode;
        location.trackContainer = Hidden(location.transform, "Track Container");
        // The contact collider sits on a child, and Arrive finds it there through
        // Collision2DTrigger; its collision event feeds the location's OnCollision.
        Add<BoxCollider2D>(location.transform, "Contact").gameObject.AddComponent<Collision2DTrigger>().onCollision.AddListener(location.OnCollision);
        // Only animated locations get the vehicle, a blocker and a default MissionAnimationBase;
        // setUp runs after this, so a test can replace missionAnimation with a specific animation.
        if (location is AnimationMissionLocation animated)
        {
            animated.vehicle = car;
            animated.blocker = new GameObject("Blocker");
            animated.blocker.transform.SetParent(location.transform, false);
            animated.missionAnimation = location.gameObject.AddComponent<MissionAnimationBase>();
        }
        setUp?.Invoke(location);
        // A location is added to the controller's list only after setUp, so it is complete by the
        // time the list is read.
        view.locations.locations.Add(location);
        return location;
    }

    /// <summary>
    /// What the physics would report when the car runs into the location's collider.
    /// </summary>
    private void Arrive(MissionLocation location)
    {
        // Sends the car body's collider, found through the first wheel joint, into the location's
        // contact collider; GetComponentInChildren picks the first Collision2DTrigger, which is
        // the Contact child.
        Engine.CollisionEnter(car.wheelJoints[0].GetComponent<Collider2D>(), location.GetComponentInChildren<Collision2DTrigger>().GetComponent<Collider2D>());
    }

    /// <summary>
    /// The crook's car: its view loads the car for the mission, the connector hands its parts to
    /// the controller, which keeps it ahead of the police car.
    /// </summary>
    private GangsterCarController PlaceCrookCar(bool driving)
    {
        var carView = Add<GangsterCarView>(root);
        // Maps the truck id to "truck", which matches the gangster car resource path.
        carView.carIdToAssetIdMap.Add(new GangsterCarView.PoliceCarIdAssetIdPair { carId = GangsterCarId.Truck, assetId = "truck" });
        var connector = carView.gameObject.AddComponent<GangsterCarConnector>();
        connector.carView = carView;
        connector.controller = Add<GangsterCarController>(root);
        connector.controller.policeCar = car;
        // A crook car placed with driving set to false stays disabled until the mission enables
        // it; the car chase test checks it is enabled 2.8 seconds after arrival.
        connector.controller.enabled = driving;
        return connector.controller;
    }

    /// <summary>
    /// A hidden tap target whose touch runs the given handler.
    /// </summary>
    private GameObject PlaceTap(UnityEngine.Events.UnityAction onTouch)
    {
        // The tap starts hidden, so a touch only counts after the mission has shown it.
        var tap = Hidden(root, "Tap");
        tap.AddComponent<BoxCollider2D>();
        tap.AddComponent<TouchTrigger>().onTouchEvent.AddListener(onTouch);
        return tap;
    }

    private ParamedicAnimationView PlaceParamedics()
    {
        var paramedics = Add<ParamedicAnimationView>(root);
        paramedics.characterContainer = Hidden(paramedics.transform, "Paramedic");
        paramedics.paramedicAnimation = paramedics.characterContainer.AddComponent<SkeletonAnimation>();
        paramedics.startPosition = new GameObject("Start");
        paramedics.endPostion = new GameObject("End");
        // The start object stays at the origin and the end sits 10 units to its right; neither is
        // parented to root.
        paramedics.endPostion.transform.position = new Vector3(10, 0, 0);
        return paramedics;
    }

    private ActionCloudAnimationView PlaceCloud()
    {
        var cloud = Add<ActionCloudAnimationView>(root);
        // The cloud container starts hidden; the accident tests check it shown during the rescue
        // and hidden again once it is over.
        cloud.container = Hidden(cloud.transform, "Cloud");
        return cloud;
    }

    /// <summary>
    /// An accident's art: its skeleton and the animation that loops with its sound.
    /// </summary>
    private static AnimationWithSound AccidentArt(GameObject accident)
    {
        var sound = accident.AddComponent<AnimationWithSound>();
        sound.skeletonAnimation = accident.AddComponent<SkeletonAnimation>();
        // Both accident tests expect this id as the accident's animation name before it turns to
        // "resolved".
        sound.animationAndSound.animationId = "crashed";
        return sound;
    }

    // ------------------------------------------------------------------
    // Drive to a location
    // ------------------------------------------------------------------
    [Fact]
    public void CarDrivesForTheTravelTimeToANewLocationAndStopsThereForItsLoot()
    {
        // Set by the scene content when the scene loads, then used by the assertions.
        AnimationMissionLocation park = null;
        StartGame(("Patrol", () =>
        {
            PlaceLocation<AnimationMissionLocation>("bank");
            park = PlaceLocation<AnimationMissionLocation>("park", location => location.extraLoot = LootTypeId.Donuts);
        }));
        // Recent locations are set before Load, so "bank" is passed over and the test expects
        // "park" to be selected.
        GameHost.Get<Mission>().recentLocations.Add(new MissionLocationData { id = "bank" });
        GameHost.Get<Mission>().selectedPoliceCarDriver = CharacterId.Pam;
        Load("Patrol");

        Assert.Same(park, view.selectedLocation);
        // The driver skin on the car and on the driver view follows the selected police car
        // driver.
        Assert.Equal("drive-regular", car.spineController.skeletonAnimation.AnimationName);
        Assert.Equal("charPAMx", car.spineController.skeletonAnimation.skeleton.Skin.Name);
        Assert.Equal("charPAMx", driver.skeletonAnimation.skeleton.Skin.Name);
        // After 2 seconds the motor runs at the Normal speed of -300 and the camera follows the
        // object holding the first wheel joint.
        Engine.Run(2);
        Assert.Equal(-300f, Motor(car.wheelJoints));
        Assert.Equal(car.wheelJoints[0].gameObject, view.mainCamera.GetComponent<ObjectFollower>().target);

        // The scenery is still hidden at 14.9 seconds after load and shown by 15.1 seconds, so it
        // appears within that window.
        Engine.Run(12.9f);
        Assert.False(park.scenery.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(park.scenery.gameObject.activeSelf);

        Arrive(park);
        // On arrival the car switches to its standing animation and its touch trigger is hidden,
        // so driving input stops.
        Assert.Equal("stand-driver", car.spineController.skeletonAnimation.AnimationName);
        Assert.False(car.touchTrigger.activeSelf);
        Engine.Run(1f);
        Assert.Equal(0f, Motor(car.wheelJoints));
        // About 3.1 seconds after arrival the celebration shows, the blocker is gone and the
        // park's extra loot is in the saved profile as one donut.
        Engine.Run(2.1f);
        Assert.True(finished.content.activeSelf);
        Assert.False(park.blocker.activeSelf);
        Assert.Equal(1, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).donuts);
    }

    [Fact]
    public void WhenEveryLocationIsRecentOnlyThisScenesAreForgotten()
    {
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("park")));
        var mission = GameHost.Get<Mission>();
        // Both ids are recent, but only "park" exists in this scene, so it has to be picked
        // anyway.
        mission.recentLocations.Add(new MissionLocationData { id = "park" });
        mission.recentLocations.Add(new MissionLocationData { id = "harbour" });
        Load("Patrol");

        Assert.Equal("park", view.selectedLocation.id);
        // Afterwards "harbour" is still listed and "park" comes after it; the assertion checks
        // both the entries and their order.
        Assert.Equal(new[] { "harbour", "park" }, mission.recentLocationIds);
    }

    // ------------------------------------------------------------------
    // Drive input
    // ------------------------------------------------------------------
    [Fact]
    public void HoldingTheCarSoundsTheSirenCollectedNitroBoostsItAndPuddlesSplash()
    {
        NitroDriveController nitroDrive = null;
        Nitro nitro = null;
        NitroTrigger nitroTrigger = null;
        MissionPuddleController puddle = null;
        StartGame(("Patrol", () =>
        {
            PlaceLocation<AnimationMissionLocation>("park");
            nitroDrive = Add<NitroDriveController>(root);
            nitroDrive.boostDuration = 2;
            nitroDrive.rechargeDuration = 1;
            nitroDrive.controller = car;
            nitroDrive.nitroFlyUpTarget = Hidden(root, "Gauge Target");
            nitroDrive.collectNitroHighlightPrefab = Hidden(root, "Highlight");
            var gauge = nitroDrive.nitroGaugeView = Add<NitroGaugeView>(root);
            gauge.angleMeterMin = -90;
            gauge.angleMeterMax = 90;
            gauge.meter = new GameObject("Meter");
            gauge.widget = new GameObject("Widget");
            gauge.boostEffect = Hidden(root, "Boost");
            // The same car touch now also drives the nitro controller, next to the handlers
            // PlaceMissionScene wired.
            carTouch.onTouchEvent.AddListener(nitroDrive.OnTouch);
            carTouch.onTouchReleasedEvent.AddListener(nitroDrive.OnTouchReleased);
            nitroTrigger = Add<NitroTrigger>(root);
            nitroTrigger.gameObject.AddComponent<BoxCollider2D>();
            nitroTrigger.onNitroTriggered.AddListener(nitroDrive.HandleNitroCollected);
            nitro = Add<BoxCollider2D>(root, "Nitro").gameObject.AddComponent<Nitro>();
            nitro.gameObject.AddComponent<Rigidbody2D>();
            puddle = Add<BoxCollider2D>(root, "Puddle").gameObject.AddComponent<MissionPuddleController>();
            puddle.pool = Add<PrefabInstancePool>(root);
            puddle.pool.prefab = new GameObject("Splash");
            // The splash prefab is also registered as a resource under this path.
            Engine.AddResource("Art/Splash", puddle.pool.prefab);
        }));
        Load("Patrol");
        // The audio service lives among the root objects of the init scene; First throws if no
        // object has this name.
        var sources = SceneManager.GetSceneByName("01_Init").GetRootGameObjects().First(go => go.name == "Audio Service");

        // Pressing the car plays the alarm clip and switches to the fast animation; releasing it
        // stops the clip.
        Engine.PointerDown(car.touchTrigger);
        Assert.Contains(sources.GetComponents<AudioSource>(), source => source.clip == alarm && source.isPlaying);
        Assert.Equal("drive-fast", car.spineController.skeletonAnimation.AnimationName);
        Engine.PointerUp(car.touchTrigger);
        Assert.DoesNotContain(sources.GetComponents<AudioSource>(), source => source.clip == alarm && source.isPlaying);

        // A pickup shows up within 10 s, flies to the gauge for 1 s and fills it in 1 s more.
        Engine.Run(10.1f);
        // The nitro trigger touches the pickup's collider, which sends the collection to
        // HandleNitroCollected.
        Engine.TriggerEnter(nitroTrigger.GetComponent<Collider2D>(), nitro.GetComponent<Collider2D>());
        Engine.Run(2.2f);
        Assert.False(nitro.gameObject.activeSelf);
        // With the gauge full, pressing turns on the boost effect and swings the meter past 80
        // degrees within its -90 to 90 range.
        Engine.PointerDown(car.touchTrigger);
        Assert.True(nitroDrive.nitroGaugeView.boostEffect.activeSelf);
        Assert.True(nitroDrive.nitroGaugeView.meter.transform.eulerAngles.z > 80f);
        Engine.Run(1.6f);
        // 1.6 seconds into the boost the motor runs at the Nitro speed of -800.
        Assert.Equal(-800f, Motor(car.wheelJoints));
        Engine.Run(0.5f);
        // Another 0.5 seconds makes 2.1 in all, past the 2-second boostDuration, and the boost
        // effect is hidden again.
        Assert.False(nitroDrive.nitroGaugeView.boostEffect.activeSelf);

        // The wheel's collider is found under the body through the first wheel joint and sent into
        // the puddle.
        Engine.TriggerEnter(car.wheelJoints[0].GetComponentInChildren<TruckWheel>().GetComponent<Collider2D>(), puddle.GetComponent<Collider2D>());
        // The splash is expected as the puddle's first child, and it is hidden again within 1.6
        // seconds.
        var splash = puddle.transform.GetChild(0).gameObject;
        Assert.True(splash.activeSelf);
        Engine.Run(1.6f);
        Assert.False(splash.activeSelf);
    }

    // ------------------------------------------------------------------
    // Car chase
    // ------------------------------------------------------------------
    [Fact]
    public void CrookFleesIntoTheCarChaseAndIsJailedWithHisLootAfterTheCrash()
    {
        ToCarChaseAnimation getaway = null;
        CarChaseEndAnimation crash = null;
        // Two scenes: arriving at "getaway" in Patrol continues into CarChase, whose "crash"
        // location ends the mission and catches the crook.
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("getaway", location =>
        {
            location.continueMission = true;
            location.continueMissionSceneId = "CarChase";
            location.missionAnimation = getaway = location.gameObject.AddComponent<ToCarChaseAnimation>();
            getaway.policeCarController = car;
            // The getaway crook car starts disabled; the chase crook car starts driving.
            getaway.crookCarController = PlaceCrookCar(false);
            getaway.gangster = Add<GangsterMissionView>(root);
            getaway.gangster.characterSpineSkeletonController = getaway.gangster.gameObject.AddComponent<CharacterSpineSkeletonController>();
            getaway.gangster.characterSpineSkeletonController.skeletons.Add(new CharacterSpineSkeletonController.GenderSkeletonData { type = AtlasTypeId.BigCrook, skeletonAnimation = Add<SkeletonAnimation>(root) });
            getaway.movementEndPosition = Add<Transform>(root);
            getaway.movementEndPosition.position = new Vector3(5, 0, 0);
        })), ("CarChase", () => PlaceLocation<AnimationMissionLocation>("crash", location =>
        {
            location.capturesGangster = true;
            location.missionAnimation = crash = location.gameObject.AddComponent<CarChaseEndAnimation>();
            crash.crashAnimationId = "crash";
            crash.crashStoppedAnimationId = "crash-stopped";
            crash.policeCarController = car;
            crash.gangsterCarController = PlaceCrookCar(true);
            crash.policeOfficerSkeletonAnimation = Hidden(root, "Officer").AddComponent<SkeletonAnimation>();
            crash.movementEndPosition = Add<Transform>(root);
        })));
        GameHost.Get<Mission>().selectedMissionGangster = CharacterId.Gustav;
        var crookArt = ((GameObject)Resources.Load("Prefabs/Vehicles/GangsterCars/truck")).GetComponentInChildren<SkeletonAnimation>().skeleton.Data;
        // Adds a loot attachment key to the truck art's donut loot skin, so the test can check
        // that the car's skin carries it.
        crookArt.FindSkin("lootDonuts").Attachments["loot/bag"] = "donut bag";
        Load("Patrol");

        // Arrival here goes to the Patrol scene's view, since CarChase has not loaded yet.
        Arrive(view.selectedLocation);
        Assert.Equal("stand-empty", getaway.crookCarController.spineAnimation.AnimationName);
        // The car wears the crook with his loot; the art's own crook skin stays without it.
        Assert.Contains("loot/bag", getaway.crookCarController.spineAnimation.skeleton.Skin.Attachments.Keys);
        // The car's skin includes the loot key, while the art's own crook skin for the selected
        // gangster still has no attachments.
        Assert.Empty(crookArt.FindSkin(SpineSkineUtils.GetCharacterSkinString(CharacterId.Gustav)).Attachments);
        // After 2.8 seconds the crook car is enabled and driving, and the police car is in its
        // fast animation.
        Engine.Run(2.8f);
        Assert.True(getaway.crookCarController.enabled);
        Assert.Equal("drive-regular", getaway.crookCarController.spineAnimation.AnimationName);
        Assert.Equal("drive-fast", car.spineController.skeletonAnimation.AnimationName);
        // By 6.8 seconds after arrival CarChase is loaded and Patrol is unloaded.
        Engine.Run(4f);
        Assert.True(SceneManager.GetSceneByName("CarChase").isLoaded);
        Assert.False(SceneManager.GetSceneByName("Patrol").isLoaded);

        // view now belongs to the CarChase scene, whose load overwrote the field.
        Arrive(view.selectedLocation);
        Engine.Run(6.1f);
        // 6.1 seconds after the crash arrival the crook's wheel sprite is hidden, the officer
        // shows, the celebration is up, the gangster is caught and one donut is saved.
        Assert.False(crash.gangsterCarController.wheels[0].GetComponent<SpriteRenderer>().enabled);
        Assert.True(crash.policeOfficerSkeletonAnimation.gameObject.activeSelf);
        Assert.True(finished.content.activeSelf);
        Assert.Equal(new[] { CharacterId.Gustav }, GameHost.Get<Mission>().gangstersCaught);
        Assert.Equal(1, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).donuts);
    }

    // ------------------------------------------------------------------
    // Donut shop and accident
    // ------------------------------------------------------------------
    [Fact]
    public void AccidentIsResolvedAfterATapCallsTheAmbulance()
    {
        PatrolAccidentAnimation accident = null;
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("crossing", location =>
        {
            location.missionAnimation = accident = location.gameObject.AddComponent<PatrolAccidentAnimation>();
            accident.policeCarController = car;
            accident.policeOfficerSkeletonAnimation = Hidden(root, "Officer").AddComponent<SkeletonAnimation>();
            accident.movementEndPosition = Add<Transform>(root);
            accident.ambulancePosition = Add<Transform>(root);
            accident.ambulanceAnimation = Hidden(root, "Ambulance").AddComponent<SkeletonAnimation>();
            accident.paramedics = PlaceParamedics();
            accident.actionCloud = PlaceCloud();
            accident.locationLoader = Add<AccidentLocationLoader>(root);
            // "bikes" is the only prefab id, so the loader has to pick the accident art registered
            // below under that name.
            accident.locationLoader.prefabIds.Add("bikes");
            accident.touchTrigger = PlaceTap(accident.Continue);
        })));
        // Registered after StartGame but before Load, since the loader looks the art up when the
        // scene is built.
        Engine.AddResource("Prefabs/Locations/Accident/bikes", AccidentArt(new GameObject("Bikes")).gameObject);
        Load("Patrol");
        // The loaded accident already plays its "crashed" animation before the car arrives.
        var crashed = accident.locationLoader.currentLocation.GetComponent<SkeletonAnimation>();
        Assert.Equal("crashed", crashed.AnimationName);

        Arrive(view.selectedLocation);
        // 3.6 seconds after arrival the car stands empty, with the officer out of it.
        Engine.Run(3.6f);
        Assert.Equal("stand-empty", car.spineController.skeletonAnimation.AnimationName);
        // The tap hides itself once touched, so it cannot fire twice.
        Engine.PointerDown(accident.touchTrigger);
        Assert.False(accident.touchTrigger.activeSelf);
        // After 9.1 seconds the ambulance and the cloud show while the accident still plays
        // "crashed"; 4.5 seconds later it plays "resolved".
        Engine.Run(9.1f);
        Assert.True(accident.ambulanceAnimation.gameObject.activeSelf);
        Assert.True(accident.actionCloud.container.activeSelf);
        Assert.Equal("crashed", crashed.AnimationName);
        Engine.Run(4.5f);
        Assert.Equal("resolved", crashed.AnimationName);
        // After 3 more seconds, 16.6 after the tap, the cloud and paramedics are gone, the officer
        // cheers and the celebration shows.
        Engine.Run(3f);
        Assert.False(accident.actionCloud.container.activeSelf);
        Assert.False(accident.paramedics.characterContainer.activeSelf);
        Assert.Equal("cheer", accident.policeOfficerSkeletonAnimation.AnimationName);
        Assert.True(finished.content.activeSelf);
    }

    [Fact]
    public void DonutShopWaitsForATapToBringTheOfficerBack()
    {
        DonutShopAnimation shop = null;
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("donuts", location =>
        {
            location.missionAnimation = shop = location.gameObject.AddComponent<DonutShopAnimation>();
            shop.policeCarController = car;
            shop.policeOfficerSkeletonAnimation = Hidden(root, "Officer").AddComponent<SkeletonAnimation>();
            // The officer starts 8 units to the right.
            shop.policeOfficerSkeletonAnimation.transform.position = new Vector3(8, 0, 0);
            shop.touchTrigger = PlaceTap(shop.Continue);
        })));
        Load("Patrol");

        Arrive(view.selectedLocation);
        Engine.Run(2.1f);
        // The tap about 2.1 seconds after arrival starts the officer's donut run.
        Engine.PointerDown(shop.touchTrigger);
        Assert.Equal("donut-run", shop.policeOfficerSkeletonAnimation.AnimationName);
        // 2.1 seconds after the tap the officer is hidden but the celebration has not shown yet;
        // it shows after one more second.
        Engine.Run(2.1f);
        Assert.False(shop.policeOfficerSkeletonAnimation.gameObject.activeSelf);
        Assert.False(finished.content.activeSelf);
        Engine.Run(1f);
        Assert.True(finished.content.activeSelf);
    }

    [Fact]
    public void AccidentLocationIsResolvedByATapOnceTheParamedicsAreOut()
    {
        AccidentMissionLocation accident = null;
        StartGame(("Patrol", () => accident = PlaceLocation<AccidentMissionLocation>("crossing", location =>
        {
            location.vehicle = car;
            location.touchTrigger = PlaceTap(location.OnTouch);
            location.blocker = new GameObject("Blocker");
            // The accident art is built on a hidden object and then shown; the location's skeleton
            // is the same one the sound component plays.
            location.sound = AccidentArt(Hidden(root, "Bikes"));
            location.sound.gameObject.SetActive(true);
            location.skeletonAnimation = location.sound.skeletonAnimation;
            location.actionCloud = PlaceCloud();
            location.paramedics = PlaceParamedics();
            location.paramedicsResolvedSkinId = "happy";
        })));
        Load("Patrol");

        // Arrives at the location directly, because PlaceLocation returned it.
        Arrive(accident);
        Assert.Equal("stand-driver", car.spineController.skeletonAnimation.AnimationName);
        // At 2.5 seconds the paramedics are out but the tap is still hidden; it is touched 2
        // seconds later.
        Engine.Run(2.5f);
        Assert.True(accident.paramedics.characterContainer.activeSelf);
        Assert.False(accident.touchTrigger.activeSelf);
        Engine.Run(2f);
        Engine.PointerDown(accident.touchTrigger);
        // 4.1 seconds after the tap the accident plays "resolved" and the paramedics wear the
        // configured resolved skin.
        Engine.Run(4.1f);
        Assert.Equal("resolved", accident.skeletonAnimation.AnimationName);
        Assert.Equal("happy", accident.paramedics.paramedicAnimation.skeleton.Skin.Name);
        // 2.5 seconds later the blocker is gone, the car drives on and the celebration shows.
        Engine.Run(2.5f);
        Assert.False(accident.blocker.activeSelf);
        Assert.Equal("drive-regular", car.spineController.skeletonAnimation.AnimationName);
        Assert.True(finished.content.activeSelf);
    }

    // ------------------------------------------------------------------
    // Patrol tutorial and mission finished
    // ------------------------------------------------------------------
    [Fact]
    public void OfficerRunsIntoTheMansionAndTheSpotTheBurglarSceneFollows()
    {
        ToSpotTheBurglarAnimation run = null;
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("mansion", location =>
        {
            location.continueMission = true;
            location.continueMissionSceneId = "SpotTheBurglar";
            location.missionAnimation = run = location.gameObject.AddComponent<ToSpotTheBurglarAnimation>();
            run.policeCarController = car;
            run.policeOfficerSkeletonAnimation = Hidden(root, "Officer").AddComponent<SkeletonAnimation>();
            run.movementEndPosition = Add<Transform>(root);
            // The officer runs towards x = 8.
            run.movementEndPosition.position = new Vector3(8, 0, 0);
        })));
        Load("Patrol");

        Arrive(view.selectedLocation);
        // After 2.5 seconds the officer plays "run"; after 6 seconds in all it plays "run-rear"
        // and SpotTheBurglar is loaded.
        Engine.Run(2.5f);
        Assert.Equal("run", run.policeOfficerSkeletonAnimation.AnimationName);
        Engine.Run(3.5f);
        Assert.Equal("run-rear", run.policeOfficerSkeletonAnimation.AnimationName);
        Assert.True(SceneManager.GetSceneByName("SpotTheBurglar").isLoaded);
    }

    [Fact]
    public void CrookRunsOffAndTheChaseOnFootFollows()
    {
        ToChaseOnFootAnimation run = null;
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("alley", location =>
        {
            location.continueMission = true;
            location.continueMissionSceneId = "ChaseOnFoot";
            location.missionAnimation = run = location.gameObject.AddComponent<ToChaseOnFootAnimation>();
            run.policeCarController = car;
            run.policeOfficerSkeletonAnimation = Hidden(root, "Officer").AddComponent<SkeletonAnimation>();
            run.gangster = Add<GangsterMissionView>(root);
            run.gangster.characterSpineSkeletonController = run.gangster.gameObject.AddComponent<CharacterSpineSkeletonController>();
            run.gangster.characterSpineSkeletonController.skeletons.Add(new CharacterSpineSkeletonController.GenderSkeletonData { type = AtlasTypeId.RegularCrookMale, skeletonAnimation = Add<SkeletonAnimation>(root) });
            run.movementEndPosition = Add<Transform>(root);
            run.movementEndPosition.position = new Vector3(8, 0, 0);
        })));
        GameHost.Get<Mission>().selectedMissionGangster = CharacterId.Guy;
        Load("Patrol");

        Arrive(view.selectedLocation);
        // 0.1 seconds after arrival the crook already plays his loot-run animation.
        Engine.Run(0.1f);
        Assert.Equal("lootrun-frontal", run.gangster.skeletonAnimation.AnimationName);
        // SpotTheBurglar and ChaseOnFoot are never given content in these tests; only their loaded
        // state is checked.
        Engine.Run(8f);
        Assert.True(SceneManager.GetSceneByName("ChaseOnFoot").isLoaded);
    }

    [Fact]
    public void TutorialPatrolEndsInTheCelebrationAndATapReturnsToTheStation()
    {
        // Only the scene name differs from the plain patrol setup; here the finish shows confetti.
        StartGame(("TutorialPatrol", () => PlaceLocation<AnimationMissionLocation>("park")));
        Load("TutorialPatrol");

        Arrive(view.selectedLocation);
        Engine.Run(3.1f);
        Assert.True(finished.confetti.activeSelf);
        // Calls the continue handler directly instead of tapping; one second later the station is
        // loaded and the tutorial scene is gone.
        finished.OnContinue();
        Engine.Run(1f);
        Assert.True(SceneManager.GetSceneByName("Station").isLoaded);
        Assert.False(SceneManager.GetSceneByName("TutorialPatrol").isLoaded);
    }

    [Fact]
    public void BackKeyLeavesTheMissionForTheStation()
    {
        StartGame(("Patrol", () => PlaceLocation<AnimationMissionLocation>("park")));
        Load("Patrol");

        // The Escape key alone, with no arrival, takes the game from the mission to the station
        // within a second.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1f);
        Assert.True(SceneManager.GetSceneByName("Station").isLoaded);
        Assert.False(SceneManager.GetSceneByName("Patrol").isLoaded);
    }
}
