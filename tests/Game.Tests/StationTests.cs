/*
 * Builds a police station scene in code, registers it and the police car prefabs with Engine
 * before GameHost.Start, then loads it additively and drives it with simulated time, taps and key
 * presses. Build wires the parts together: a camera controller with its nodes, the alert and
 * break-out sub views, the garage with its car, and, for the tutorial variant, its buttons and
 * hints. Load is the entry point of every test; it lets a test seed the Mission before the scene
 * loads and add objects to the root before it is activated. Assertions then read object activity,
 * camera and car positions, loaded scenes, Mission fields and the saved profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Spine.Unity;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The police station hub, played as a player plays it: the scene's objects are placed, the game
/// is started, the station scene loaded, then taps and frames.
/// </summary>
public class StationTests
{
    /// <summary>
    /// A fresh folder per test instance, so profiles never carry over between tests.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();

    /// <summary>
    /// The parts of the station scene that the tests use.
    /// </summary>
    private class Station
    {
        public GameObject root;
        public StationView view;
        public GarageView garage;
        public GameObject phone, ringing, alertSignal, carTrigger, jailExploded;
        public CameraNode phoneNode, garageNode;
        public Camera camera;
    }

    /// <summary>
    /// Parents without keeping world position, then sets the world x; the active flag is applied
    /// last, so the object exists under its parent even when it is inactive.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, bool active = true, float x = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, 0, 0);
        go.SetActive(active);
        return go;
    }

    private static CameraNode Node(GameObject parent, string name, float x)
    {
        // A camera stop at world x with camera size 5; the tests compare the camera's x against
        // these values.
        var node = Child(parent, name, true, x).AddComponent<CameraNode>();
        node.cameraSize = 5;
        return node;
    }

    /// <summary>
    /// A touch area with its collider; the scene wires its touch to the handler.
    /// </summary>
    private static GameObject Trigger(GameObject parent, string name, bool active, UnityEngine.Events.UnityAction handler)
    {
        var go = Child(parent, name, active);
        // The collider makes the object hit by touches; the handler is registered on the
        // TouchTrigger's touch event.
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<TouchTrigger>().onTouchEvent.AddListener(handler);
        return go;
    }

    private static Station Build(bool tutorial, Action<GameObject> extra)
    {
        var s = new Station { root = new GameObject(tutorial ? "TutorialStation" : "Station") };
        var root = s.root;
        // In Unity, components added to an inactive object do not run Awake or OnEnable until it
        // is activated, so the root stays off until every reference below is wired.
        root.SetActive(false);

        s.camera = Child(root, "Main Camera").AddComponent<Camera>();
        var cameraObject = Child(root, "Camera Controller");
        cameraObject.AddComponent<AspectRatioWidthScaler>();
        var cameraController = cameraObject.AddComponent<CameraControllerHouseView>();
        cameraController.mainCamera = s.camera;
        // The node at x 0 is both the starting and the overview node.
        cameraController.startingNode = cameraController.overviewNode = Node(root, "Overview", 0);
        var touchArea = Child(root, "Touch Area");
        touchArea.AddComponent<BoxCollider2D>();
        cameraController.touchFollower = touchArea.AddComponent<TouchFollower>();

        var alert = Child(root, "Alert").AddComponent<StationAlertSubView>();
        alert.cameraController = cameraController;
        alert.officerSkeletonAnimation = Child(root, "Officer").AddComponent<SkeletonAnimation>();
        // The phone starts hidden and answers through HandleRespondToPhone when tapped.
        s.phone = alert.answerPhoneTouchTrigger = Trigger(root, "Phone", false, alert.HandleRespondToPhone);
        s.alertSignal = alert.alertSignal = Child(root, "Alert Signal", false);
        s.ringing = Child(root, "Ringing", false);
        alert.phoneRingingItems = new[] { s.ringing };
        // Phone node to the left at -10, garage node to the right at 10; the alert test expects
        // the camera to end at the garage node.
        s.phoneNode = alert.phoneCameraNode = Node(root, "Phone Node", -10);
        s.garageNode = alert.garageCameraNode = Node(root, "Garage Node", 10);

        var breakOut = Child(root, "Break Out").AddComponent<StationBreakOutSubView>();
        breakOut.cameraController = cameraController;
        breakOut.alertSignal = s.alertSignal;
        // One intact jail and its exploded counterpart, which starts hidden.
        breakOut.jailsNormal = new[] { Child(root, "Jail") };
        s.jailExploded = Child(root, "Jail Exploded", false);
        breakOut.jailsExploded = new[] { s.jailExploded };

        var garageObject = Child(root, "Garage");
        s.garage = garageObject.AddComponent<GarageView>();
        s.garage.carContainer = Child(garageObject, "Cars");
        // Every PoliceCarId is mapped to an asset id equal to its name, matching the prefabs Load
        // registers under "Prefabs/Vehicles/Station/" plus the id.
        foreach (PoliceCarId id in Enum.GetValues(typeof(PoliceCarId)))
        {
            s.garage.carIdToAssetIdMap.Add(new GarageView.PoliceCarIdAssetIdPair { carId = id, assetId = id.ToString() });
        }
        var car = Child(root, "Car").AddComponent<HouseCarController>();
        car.garageView = s.garage;
        // The off-screen point at x 20 is where the patrol test expects the car to stop after
        // driving off.
        car.offScreenPosition = Child(root, "Off Screen", true, 20);

        var viewObject = Child(root, "View");
        // The tutorial build uses TutorialStationView in place of StationView; both are stored in
        // the same field.
        s.view = tutorial ? viewObject.AddComponent<TutorialStationView>() : viewObject.AddComponent<StationView>();
        s.view.vehicles.Add(new StationView.VehicleDriverData { id = MissionVehicleId.Car, vehicle = car, zoomInNode = s.garageNode });
        s.view.cameraController = cameraController;
        s.view.alertSubView = alert;
        s.view.breakOutSubView = breakOut;
        // The car trigger starts active, calls OnCarTouched, and is listed among the view's input
        // triggers.
        s.carTrigger = Trigger(root, "Car Trigger", true, s.view.OnCarTouched);
        s.view.inputTrigger.Add(s.carTrigger);
        if (s.view is TutorialStationView tutorialView)
        {
            // The tutorial pans from x -20 to the overview at 0; all its buttons and hints start
            // hidden.
            tutorialView.introPanStartNode = Node(root, "Intro Start", -20);
            tutorialView.introPanFinishNode = Node(root, "Intro Finish", 0);
            tutorialView.answerPhoneButton = Child(root, "Answer Button", false);
            tutorialView.startMissionButton = Child(root, "Start Button", false);
            tutorialView.swapCarsButton = Child(root, "Swap Button", false);
            tutorialView.phoneCallHint = Child(root, "Phone Hint", false);
            tutorialView.swapCarsHint = Child(root, "Swap Hint", false);
            tutorialView.startPatrolHint = Child(root, "Patrol Hint", false);
        }
        // Extra objects are added while the root is still inactive, so they too are wired before
        // they wake.
        extra?.Invoke(root);
        root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Starts the game with the station's scene and car prefabs placed, lets the mission be set
    /// up, then loads the scene as Home does.
    /// </summary>
    private Station Load(string scene = "Station", Action<Mission> setup = null, Action<GameObject> extra = null)
    {
        Station station = null;
        // The callback runs during start-up: the persistent UI places the transition, one
        // SkeletonAnimation prefab is registered per car id, and the scene builder is set; any
        // scene name other than "Station" builds the tutorial variant.
        GameHost.Start(folder, () =>
        {
            Engine.SetSceneContent("02_PersistentUI", () => GameHost.PlaceTransition());
            foreach (PoliceCarId id in Enum.GetValues(typeof(PoliceCarId)))
            {
                var prefab = new GameObject(id.ToString());
                prefab.AddComponent<SkeletonAnimation>();
                Engine.AddResource("Prefabs/Vehicles/Station/" + id, prefab);
            }
            Engine.SetSceneContent(scene, () => station = Build(scene != "Station", extra));
        });
        // Runs after start-up but before the station loads, so the scene sees the seeded mission.
        setup?.Invoke(GameHost.Get<Mission>());
        // The station is loaded additively as Home does, then two frames are stepped before the
        // built parts are returned.
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        Engine.Step(2);
        return station;
    }

    private static bool Loaded(string scene)
    {
        return SceneManager.GetSceneByName(scene).isLoaded;
    }

    private static string SkinOf(GameObject go)
    {
        // Reads the name of the skin currently set on the object's skeleton.
        return go.GetComponent<SkeletonAnimation>().skeleton.Skin.Name;
    }

    // ------------------------
    // Arrival and the random event
    // ------------------------
    [Fact]
    public void ArrivalSetsTheSceneAndThePhoneRingsWithinTwentySeconds()
    {
        var station = Load();

        Assert.Equal("Station", GameHost.Get<UIState>().currentScene);
        Assert.False(station.phone.activeSelf);

        // 20.1 seconds is just past the twenty second limit named in the test.
        Engine.Run(20.1f);

        Assert.True(station.phone.activeSelf);
        Assert.True(station.ringing.activeSelf);
    }

    [Fact]
    public void TheEventWaitsWhileAPopupIsOpen()
    {
        var station = Load();
        var uiState = GameHost.Get<UIState>();
        uiState.AddActivePopup();

        // With a popup open, 22 seconds pass without a ring; once it is closed, 1.1 seconds are
        // enough.
        Engine.Run(22f);
        Assert.False(station.phone.activeSelf);

        uiState.RemoveActivePopup();
        Engine.Run(1.1f);
        Assert.True(station.phone.activeSelf);
    }

    [Fact]
    public void AnsweringThePhoneRaisesTheAlertAndPansToTheGarage()
    {
        var station = Load();
        Engine.Run(20.1f);

        Engine.PointerDown(station.phone);
        // 4.1 seconds after the tap, the phone and ringing are gone and the alert signal is on; 3
        // more seconds bring the camera to the garage node's x, compared to 3 decimal places.
        Engine.Run(4.1f);

        Assert.False(station.phone.activeSelf);
        Assert.False(station.ringing.activeSelf);
        Assert.True(station.alertSignal.activeSelf);
        Engine.Run(3f);
        Assert.Equal(station.garageNode.x, station.camera.transform.position.x, 3);
    }

    [Fact]
    public void AFullJailBreaksOutAndTheChaseOnFootReplacesTheStation()
    {
        // Five caught crooks fill the jail; by 18.1 seconds it has exploded in place of a ringing
        // phone and the caught list is empty, and 7 seconds later the chase on foot has replaced
        // the station with one of the gangsters selected.
        var crooks = new[] { CharacterId.Gustav, CharacterId.Garry, CharacterId.Gisela, CharacterId.Gerd, CharacterId.Guy };
        var station = Load(setup: mission => mission.gangstersCaught.AddRange(crooks));
        var mission = GameHost.Get<Mission>();

        Engine.Run(18.1f);
        Assert.True(station.jailExploded.activeSelf);
        Assert.False(station.phone.activeSelf);
        Assert.Empty(mission.gangstersCaught);

        Engine.Run(7f);
        Assert.True(Loaded("ChaseOnFoot"));
        Assert.False(Loaded("Station"));
        Assert.Contains(mission.selectedMissionGangster, CharacterIdExtensions.GANGSTERS);
    }

    // ------------------------
    // Patrol and garage
    // ------------------------
    [Fact]
    public void TappingTheCarDrivesItOffAndStartsThePatrol()
    {
        var station = Load();
        var car = station.garage.currentVehicle;

        Engine.PointerDown(station.carTrigger);
        // 4.05 seconds after the tap, the trigger is hidden and the car stands at the off-screen x
        // of 20; 0.65 more seconds (4.7 in all) bring in Patrol with an available scenery.
        Engine.Run(4.05f);
        Assert.False(station.carTrigger.activeSelf);
        Assert.Equal(20f, car.transform.position.x, 3);

        Engine.Run(0.65f);
        Assert.True(Loaded("Patrol"));
        Assert.False(Loaded("Station"));
        Assert.Contains(GameHost.Get<Mission>().selectedScenery, GameHost.Get<Configuration>().mission.availableSceneries);
    }

    [Fact]
    public void TheGarageShowsTheSelectedCarWithItsDriverAndSwapsThroughTheAvailableCars()
    {
        var station = Load();
        var mission = GameHost.Get<Mission>();
        var first = station.garage.currentVehicle;
        // The first car is a Cruiser instance whose skin is "char" plus the selected driver's skin
        // string.
        Assert.Equal("Cruiser(Clone)", first.name);
        Assert.Equal("char" + mission.selectedPoliceCarDriver.ToSkinString(), SkinOf(first));

        // Each swap takes 1.1 seconds here: Cruiser, then SUV, then Beetle.
        station.garage.OnCarTrigger();
        Engine.Run(1.1f);
        Assert.Equal(PoliceCarId.SUV, mission.selectedPoliceCar);
        Assert.Equal("SUV(Clone)", station.garage.currentVehicle.name);
        // Unity's overloaded == reports a destroyed object as null, so this checks the old car was
        // destroyed; Assert.Null would see the live C# reference.
        Assert.True(first == null);

        station.garage.OnCarTrigger();
        Engine.Run(1.1f);
        Assert.Equal(PoliceCarId.Beetle, mission.selectedPoliceCar);
    }

    // ------------------------
    // Jail cells and characters
    // ------------------------
    private static GangsterStationView Cell(GameObject root, int index)
    {
        // Builds a jail cell whose gangsterId is its index, with a BigCrook and a BossCrook
        // skeleton to choose from.
        var cell = Child(root, "Cell " + index);
        var view = cell.AddComponent<GangsterStationView>();
        view.gangsterId = index;
        view.characterSpineSkeletonController = cell.AddComponent<CharacterSpineSkeletonController>();
        foreach (AtlasTypeId type in new[] { AtlasTypeId.BigCrook, AtlasTypeId.BossCrook })
        {
            view.characterSpineSkeletonController.skeletons.Add(new CharacterSpineSkeletonController.GenderSkeletonData
            {
                type = type,
                skeletonAnimation = Child(cell, type.ToString()).AddComponent<SkeletonAnimation>(),
            });
        }
        view.characterSpineController = cell.AddComponent<CharacterSpineController>();
        view.idleCharacterController = cell.AddComponent<IdleCharacterController>();
        // The idle controller starts disabled, with autostart, one spot at world x 6, and Moving
        // as its only state with probability 1, so the idle can only walk to that spot.
        view.idleCharacterController.enabled = false;
        view.idleCharacterController.spineCharacterController = view.characterSpineController;
        view.idleCharacterController.characterContainer = Child(cell, "Container");
        view.idleCharacterController.autostart = true;
        view.idleCharacterController.positions.Add(Child(root, "Spot", true, 6));
        view.idleCharacterController.stateConfigurations.Add(new IdleCharacterController.StateConfiguration { state = IdleCharacterController.State.Moving, probability = 1 });
        return view;
    }

    [Fact]
    public void EachCellShowsTheCrookOfItsIndexOrHides()
    {
        GangsterStationView[] cells = null;
        // Only Garry is caught, so cell 0 shows him and cell 1, with no crook at index 1, must
        // hide.
        Load(setup: mission => mission.gangstersCaught.Add(CharacterId.Garry), extra: root => cells = new[] { Cell(root, 0), Cell(root, 1) });

        Assert.True(cells[0].gameObject.activeSelf);
        // The chosen BossCrook skeleton is handed to the spine controller, and the unused BigCrook
        // skeleton is hidden.
        Assert.Same(cells[0].skeletonAnimation, cells[0].characterSpineController.skeletonAnimation);
        Assert.Equal("BossCrook", cells[0].skeletonAnimation.name);
        Assert.False(cells[0].characterSpineSkeletonController.skeletons[0].skeletonAnimation.gameObject.activeSelf);
        Assert.Equal("char" + CharacterId.Garry.ToSkinString(), SkinOf(cells[0].skeletonAnimation.gameObject));
        Assert.False(cells[1].gameObject.activeSelf);
    }

    [Fact]
    public void ACaughtCrookIdlesByWalkingToHisSpotFacingIt()
    {
        GangsterStationView[] cells = null;
        Load(setup: mission => mission.gangstersCaught.Add(CharacterId.Gustav), extra: root => cells = new[] { Cell(root, 0) });
        var crook = cells[0];

        // After 0.2 seconds the crook plays "walk" and is flipped toward the spot.
        Engine.Run(0.2f);
        Assert.Equal("walk", crook.skeletonAnimation.AnimationName);
        Assert.True(crook.skeletonAnimation.skeleton.FlipX);

        // 6 units at 3 units a second.
        Engine.Run(2f);
        Assert.Equal(6f, crook.idleCharacterController.characterContainer.transform.position.x, 3);
    }

    // ------------------------
    // Exits
    // ------------------------
    [Fact]
    public void TheShopOpensOverTheStationAndTheBackKeyLeavesForHome()
    {
        var station = Load();
        var shown = new List<object>();
        // Collects the data of every UI_SCREENS_SHOW event; Single() then demands exactly one
        // event, listing only the shop.
        GameHost.Get<IEventDispatcher>().AddListener(EventId.UI_SCREENS_SHOW, evt => shown.Add(evt.data));

        station.view.OnOpenShop();
        Assert.Equal(new List<UIScreenId> { UIScreenId.Shop }, shown.Single());

        // Escape while the shop is shown still leaves the station for Home within a second.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1f);
        Assert.True(Loaded("04_Home"));
        Assert.False(Loaded("Station"));
    }

    [Fact]
    public void OnlyTheFirstExitCounts()
    {
        var station = Load();

        // Three exits are requested in a row; only the first, Wanted, may load, and Home and
        // Patrol must not.
        station.view.OnWantedTouched();
        station.view.OnExit();
        station.view.OnCarTouched();
        Engine.Run(1f);

        Assert.True(Loaded("Wanted"));
        Assert.False(Loaded("04_Home"));
        Assert.False(Loaded("Patrol"));
    }

    // ------------------------
    // Tutorial
    // ------------------------
    [Fact]
    public void TheTutorialLeadsFromThePhoneThroughThreeSwapsToThePatrolAndIsRecorded()
    {
        var station = Load("TutorialStation");
        var view = (TutorialStationView)station.view;
        // Escape early in the tutorial must not leave for Home; by 7.1 seconds the phone and its
        // hint are shown.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(7.1f);
        Assert.False(Loaded("04_Home"));
        Assert.True(view.phoneCallHint.activeSelf);
        Assert.True(station.phone.activeSelf);

        // Tapping the phone hides its hint at once; 8.1 seconds later the swap button and hint
        // appear.
        Engine.PointerDown(station.phone);
        Assert.False(view.phoneCallHint.activeSelf);
        Engine.Run(8.1f);
        Assert.True(view.swapCarsButton.activeSelf);
        Assert.True(view.swapCarsHint.activeSelf);

        // Each round reports a swap to the tutorial and swaps the garage car; after three rounds,
        // the swap button gives way to the start button, and the patrol hint follows a second
        // later.
        for (int i = 0; i < 3; i++)
        {
            view.OnCarsSwapped();
            station.garage.OnCarTrigger();
            Engine.Run(1.1f);
        }
        Assert.False(view.swapCarsButton.activeSelf);
        Assert.True(view.startMissionButton.activeSelf);
        Engine.Run(1f);
        Assert.True(view.startPatrolHint.activeSelf);

        // Tapping the car saves the "tuts0f" marker in the profile's progressMarker right away;
        // 4.7 seconds later TutorialPatrol has replaced TutorialStation.
        Engine.PointerDown(station.carTrigger);
        Assert.Contains("tuts0f", JsonMapper.ToObject<UserState>(GameHost.SavedProfile).progressMarker);
        Engine.Run(4.7f);
        Assert.True(Loaded("TutorialPatrol"));
        Assert.False(Loaded("TutorialStation"));
    }
}
