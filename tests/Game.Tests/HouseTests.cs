/*
 * Builds a police house scene in code and drives it through the running game. Load saves an
 * optional profile and starts the game through GameHost, with the persistent UI, item prefabs and
 * house registered as scene content. It then applies configuration changes, subscribes to a fixed
 * set of house events and loads the Station scene additively, which is when Build runs. Tests act
 * through taps, swipes, dispatched events and timed engine runs. They assert on camera position,
 * object activity, injected state and the saved profile. Each test instance has its own data
 * folder, so saves carry over only between Loads within one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Lean.Touch;
using LitJson;
using Spine.Unity;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The police house with its hidden-object game, played as a player plays it: the scene's objects
/// and the item prefabs are placed, the game is started, the house loaded, then taps, swipes and
/// frames.
/// </summary>
public class HouseTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a new folder; a second Load
    /// or visit in the same test reuses it and sees what the first one saved.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();
    /// <summary>
    /// Filled by the listeners Load adds, in dispatch order, so tests can check both whether an
    /// event happened and which one came last.
    /// </summary>
    private readonly List<EventId> events = new List<EventId>();

    /// <summary>
    /// Handles to one room's objects, kept so tests can touch and inspect them after Build has
    /// wired them into the scene.
    /// </summary>
    private class Room
    {
        public GameObject go, locked, locking, unveil, highlight;
        public RoomView view;
        public CameraNode node;
        public CharacterItemAskerController asker;
        public List<HiddenObjectLocation> locations = new List<HiddenObjectLocation>();
        public SkeletonAnimation staff;
    }

    /// <summary>
    /// Handles to the whole built house; popup and collections are only filled in by Load after the
    /// persistent UI scene has run.
    /// </summary>
    private class House
    {
        public HouseView view;
        public CameraControllerHouseView camera;
        public CameraNode overview, alertNode;
        public Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        public GameObject homeButton, zoomOutButton, zoomHint, itemUI, popup, alertHint, swipeHint, tapHint;
        public HouseTruckController truck;
        public HouseHelicopterController heli;
        public Dictionary<SkyBackgroundId, GameObject> skies = new Dictionary<SkyBackgroundId, GameObject>();
        public List<GameObject> donuts;
        public CollectionsPopupView collections;
    }

    /// <summary>
    /// Parents without keeping the world position, then sets the world position directly, so a
    /// child lands at (x, y, 0) whatever its parent's position; a room's node built at the room's
    /// own x and y therefore sits exactly on the room.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Camera sizes default to 5; only the overview passes 12, a wider view than any room node.
    /// </summary>
    private static CameraNode Node(GameObject parent, string name, float x, float y, float size = 5)
    {
        var node = Child(parent, name, x, y).AddComponent<CameraNode>();
        node.cameraSize = size;
        return node;
    }

    /// <summary>
    /// The returned component sits on a GameObject that also carries a SkeletonAnimation, which
    /// callers fetch with GetComponent to fill their skeletonAnimation fields.
    /// </summary>
    private static T Spine<T>(GameObject parent, string name) where T : Component
    {
        var go = Child(parent, name);
        go.AddComponent<SkeletonAnimation>();
        return go.AddComponent<T>();
    }

    private static FadeableCanvasGroup Fadeable(GameObject parent, string name)
    {
        var go = Child(parent, name);
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<FadeableCanvasGroup>();
    }

    /// <summary>
    /// Each room gets a tagged object with its id, a camera node on the room, and lock, unveil and
    /// highlight children. It also gets a touch target that sends the house camera to that node, a
    /// staff character, and an item asker whose only idle state has probability 1. Last come two
    /// Large hidden-object locations one unit apart; for reception at (-10, -5) they sit at x -10
    /// and -9.
    /// </summary>
    private static Room AddRoom(GameObject root, House h, string id, float x, float y)
    {
        var r = new Room { go = Child(root, id, x, y) };
        r.go.tag = "Room";
        r.go.AddComponent<RoomId>().id = id;
        r.node = Node(r.go, id + " Node", x, y);
        r.view = r.go.AddComponent<RoomView>();
        r.view.lockedItems = new[] { r.locked = Child(r.go, "Furniture") };
        r.view.lockingItems = new[] { r.locking = Child(r.go, "Lock") };
        r.view.unveilItems = new[] { r.unveil = Child(r.go, "Curtain") };
        r.view.highlight = r.highlight = Child(r.go, "Highlight");
        var touch = r.go.AddComponent<TouchableCameraNode>();
        touch.cameraController = h.camera;
        touch.cameraNode = r.node;

        var staffObject = Child(r.go, "Staff");
        staffObject.AddComponent<RoomId>().id = id;
        var staffSpine = Spine<CharacterSpineController>(staffObject, "Staff Spine");
        staffSpine.skeletonAnimation = r.staff = staffSpine.GetComponent<SkeletonAnimation>();
        staffObject.AddComponent<CharacterSetupView>().spineController = staffSpine;

        r.asker = Child(r.go, "Asker").AddComponent<CharacterItemAskerController>();
        r.asker.itemContainer = Child(r.asker.gameObject, "Item");
        r.asker.askForItemContainer = Child(r.asker.gameObject, "Bubble");
        r.asker.spineCharacterController = Spine<CharacterSpineController>(r.asker.gameObject, "Asker Spine");
        r.asker.spineCharacterController.skeletonAnimation = r.asker.spineCharacterController.GetComponent<SkeletonAnimation>();
        r.asker.idleCharacterController = r.asker.gameObject.AddComponent<IdleCharacterController>();
        r.asker.idleCharacterController.spineCharacterController = r.asker.spineCharacterController;
        r.asker.idleCharacterController.stateConfigurations.Add(new IdleCharacterController.StateConfiguration { state = IdleCharacterController.State.Idle, probability = 1, durationMin = 1, durationMax = 2 });
        r.go.AddComponent<HiddenObjectRoomController>().itemAsker = r.asker;
        for (int i = 0; i < 2; i++)
        {
            var location = Child(r.go, "Location " + i, x + i, y).AddComponent<HiddenObjectLocation>();
            location.size = HiddenObjectSizeId.Large;
            location.touchTrigger = Child(location.gameObject, "Touch");
            r.locations.Add(location);
        }
        h.rooms[id] = r;
        return r;
    }

    /// <summary>
    /// The house: camera and swipe, four rooms on two floors (reception and office below, op and
    /// lab above), buttons, vehicles, sky, evidence room, item bar and the search.
    /// </summary>
    private static House Build(bool tutorial, Action<GameObject, House> extra)
    {
        var h = new House();
        var root = new GameObject(tutorial ? "TutorialHouse" : "House");
        // The root stays inactive while every reference is assigned, so Unity runs no Awake or
        // OnEnable on the house's components until Build activates it with all fields in place.
        root.SetActive(false);

        var mainCamera = Child(root, "Main Camera").AddComponent<Camera>();
        mainCamera.gameObject.tag = "MainCamera";
        var cameraObject = Child(root, "Camera Controller");
        cameraObject.AddComponent<AspectRatioWidthScaler>();
        h.camera = cameraObject.AddComponent<CameraControllerHouseView>();
        h.camera.mainCamera = mainCamera;
        // The overview is both the starting node and the zoom-out target, so a fresh house opens
        // on it and zooming out returns to it.
        h.camera.startingNode = h.camera.overviewNode = h.overview = Node(root, "Overview", 0, 0, 12);
        h.camera.alertNode = h.alertNode = Node(root, "Alert Node", 30, 0);
        // The drag test runs into these limits: dragging ends with the camera clamped at y -10.
        h.camera.cameraYMin = -10;
        h.camera.cameraYMax = 10;
        var touchArea = Child(root, "Touch Area");
        // A 1000 by 1000 collider under the touch follower catches drags anywhere on screen.
        touchArea.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1000);
        h.camera.touchFollower = touchArea.AddComponent<TouchFollower>();
        Child(root, "Lean Touch").AddComponent<LeanTouch>();
        Child(root, "Swipe").AddComponent<SwipeControllerHouse>().cameraController = h.camera;

        AddRoom(root, h, "reception", -10, -5);
        AddRoom(root, h, "office", 10, -5);
        AddRoom(root, h, "op", -10, 5);
        AddRoom(root, h, "lab", 10, 5);
        // Each column stacks one upper room on one ground room: op above reception and lab above
        // office. The floor test expects floors and upward links only for rooms the profile has
        // unlocked.
        var floors = Child(root, "Floors").AddComponent<DynamicFloorsView>();
        floors.columns.Add(new DynamicFloorsView.RoomsColumn { start = h.rooms["reception"].go.GetComponent<RoomId>(), stack = new List<RoomId> { h.rooms["op"].go.GetComponent<RoomId>() } });
        floors.columns.Add(new DynamicFloorsView.RoomsColumn { start = h.rooms["office"].go.GetComponent<RoomId>(), stack = new List<RoomId> { h.rooms["lab"].go.GetComponent<RoomId>() } });

        var buttons = Child(root, "Buttons").AddComponent<HouseButtonsUIView>();
        h.homeButton = (buttons.homeButton = Fadeable(root, "Home Button")).gameObject;
        h.zoomOutButton = (buttons.zoomOutButton = Fadeable(root, "Zoom Out Button")).gameObject;
        h.zoomHint = Child(root, "Zoom Hint", 0, 0, false);
        Child(root, "Zoom Tutorial").AddComponent<TutorialZoomOutButtonView>().hintContainer = h.zoomHint;

        h.truck = Child(root, "Truck").AddComponent<HouseTruckController>();
        h.truck.truckContainer = h.truck.gameObject;
        h.truck.offScreenPosition = Child(root, "Truck Out", 60);
        h.truck.spineController = Spine<TruckSpineController>(h.truck.gameObject, "Truck Spine");
        h.truck.spineController.skeletonAnimation = h.truck.spineController.GetComponent<SkeletonAnimation>();
        h.truck.idleTouchDecoration = h.truck.gameObject.AddComponent<VehicleIdleTouchDecoration>();
        h.heli = Child(root, "Heli").AddComponent<HouseHelicopterController>();
        h.heli.container = h.heli.gameObject;
        h.heli.spineController = Spine<HeliSpineController>(h.heli.gameObject, "Heli Spine");
        h.heli.spineController.skeletonAnimation = h.heli.spineController.GetComponent<SkeletonAnimation>();
        h.heli.heliUp = Child(root, "Heli Up", 30, 10).AddComponent<CharacterMovementPosition>();
        h.heli.heliOut = Child(root, "Heli Out", 60, 20).AddComponent<CharacterMovementPosition>();
        h.heli.idleTouchDecoration = h.heli.gameObject.AddComponent<VehicleIdleTouchDecoration>();

        // Three skies are registered by id; the radio test expects Yellow active on the first
        // visit.
        foreach (SkyBackgroundId id in new[] { SkyBackgroundId.Blue, SkyBackgroundId.Yellow, SkyBackgroundId.Pink })
        {
            h.skies[id] = Child(root, "Sky " + id);
        }
        Child(root, "Sky").AddComponent<SkyBackgroundView>().backgrounds.AddRange(h.skies.Select(pair => new SkyBackgroundView.Background { id = pair.Key, container = pair.Value }));
        var evidence = Child(root, "Evidence").AddComponent<EvidenceRoomView>();
        // Three donut objects, so the evidence test can show two of three for a profile with two
        // donuts.
        evidence.donats = h.donuts = Enumerable.Range(0, 3).Select(i => Child(root, "Donut " + i)).ToList();

        var itemUI = Child(root, "Item UI").AddComponent<ItemUIView>();
        itemUI.content = h.itemUI = Child(itemUI.gameObject, "Content");
        itemUI.image = Child(itemUI.gameObject, "Image").AddComponent<Image>();

        var viewObject = Child(root, "View");
        // The tutorial house puts TutorialHouseView in the same field, so the shared wiring below
        // works for both, and the cast further down happens only when tutorial is set.
        h.view = tutorial ? viewObject.AddComponent<TutorialHouseView>() : viewObject.AddComponent<HouseView>();
        h.view.cameraController = h.camera;
        // Both vehicles zoom to the alert node at (30, 0), where the alert tests expect the camera
        // to end up.
        h.view.vehicles.Add(new HouseView.VehicleDriverData { id = MissionVehicleId.Truck, vehicle = h.truck, zoomInNode = h.alertNode });
        h.view.vehicles.Add(new HouseView.VehicleDriverData { id = MissionVehicleId.Helicopter, vehicle = h.heli, zoomInNode = h.alertNode });
        // Runs while the root is still inactive and before the search exists. Tests can therefore
        // add closets or curtains, or resize locations, and the house and search see these on
        // their first activation.
        extra?.Invoke(root, h);
        // The search object is created inactive and turned on only after the root, so its
        // component starts after the rest of the house has started.
        var search = Child(root, "Search", 0, 0, false);
        if (tutorial)
        {
            var tutorialView = (TutorialHouseView)h.view;
            tutorialView.introPanStartNode = h.overview;
            tutorialView.introPanFinishNode = h.overview;
            tutorialView.firstRoomNode = h.rooms["reception"].node;
            tutorialView.secondRoomNode = h.rooms["op"].node;
            tutorialView.alertHintContainer = h.alertHint = Child(root, "Alert Hint", 0, 0, false);
            var hints = search.AddComponent<TutorialHiddenObjectView>();
            hints.cameraController = h.camera;
            hints.askerContainer = h.rooms["reception"].asker.gameObject;
            hints.hintContainer = Child(root, "Find Hint", 0, 0, false);
            hints.tappingHint = h.tapHint = Child(root, "Tap Hint", 0, 0, false);
            hints.swipingHint = h.swipeHint = Child(root, "Swipe Hint", 0, 0, false);
            Child(h.swipeHint, "Finger").AddComponent<TutorialFingerSwipeView>().trail = h.swipeHint.AddComponent<TrailRenderer>();
        }
        else
        {
            search.AddComponent<HiddenObjectView>();
        }
        root.SetActive(true);
        search.SetActive(true);
        return h;
    }

    /// <summary>
    /// Scene 02_PersistentUI's collections popup, registered before the house is loaded.
    /// </summary>
    private static CollectionsPopupView PlaceCollections()
    {
        // Built inactive for the same reason as the house root, then activated once all fields are
        // set.
        var root = new GameObject("Popups");
        root.SetActive(false);
        var collections = Child(root, "Collections").AddComponent<CollectionsPopupView>();
        var popup = collections.content = Child(collections.gameObject, "Content");
        collections.main = Child(popup, "Main");
        collections.row1 = Child(popup, "Row 1");
        collections.row2 = Child(popup, "Row 2");
        collections.levelUpCharacterShine = Child(popup, "Shine");
        collections.staffGuy = Child(popup, "Staff").AddComponent<SkeletonGraphic>();
        collections.skeletons = collections.gameObject.AddComponent<CharacterSpineSkeletonController>();
        // A single skeleton entry, for the regular cop atlas, drives the popup's staff figure.
        collections.skeletons.skeletons.Add(new CharacterSpineSkeletonController.GenderSkeletonData { type = AtlasTypeId.RegularCop, skeletonAnimationUI = collections.staffGuy });
        // Three badges and three framed images; the completion test expects only the first badge
        // lit at upgrade level 1.
        for (int i = 0; i < 3; i++)
        {
            collections.badges.Add(Child(popup, "Badge " + i));
            collections.frames.Add(Child(popup, "Frame " + i));
            collections.frames[i].AddComponent<Image>();
        }
        root.SetActive(true);
        return collections;
    }

    /// <summary>
    /// The item prefabs, each with its sprite on a child, and the collection popup's item slot.
    /// </summary>
    private static void AddPrefabs()
    {
        var sprite = Sprite.Create(null, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        // Twelve items, three per room, each id starting with its room's name; AskedLocation and
        // the collection tests match placed items whose names start with these ids.
        foreach (var id in new[] { "reception_badge", "reception_phone", "reception_plant", "op_scissors", "op_mask", "op_lamp", "office_pen", "office_book", "office_globe", "lab_tube", "lab_microscope", "lab_skeleton" })
        {
            var item = new GameObject(id);
            item.AddComponent<HiddenObjectItem>();
            Child(item, "Sprite").AddComponent<SpriteRenderer>().sprite = sprite;
            Engine.AddResource("Prefabs/Items/" + id, item);
        }
        var slot = new GameObject("CollectionItem");
        // The slot stays inactive while its components are added and is activated only after it is
        // registered.
        slot.SetActive(false);
        var collectionItem = slot.AddComponent<CollectionItem>();
        slot.AddComponent<Toggle>();
        collectionItem.background = Child(slot, "Background").AddComponent<Image>();
        collectionItem.checkMark = Child(slot, "Check");
        collectionItem.particles = Child(slot, "Particles");
        collectionItem.particles.AddComponent<ParticleSystem>();
        // Two non-auto-playing scale tweens to 1.2 are added, under the ids scale_up and bounce.
        foreach (var animationId in new[] { "scale_up", "bounce" })
        {
            var animation = slot.AddComponent<DOTweenAnimation>();
            animation.id = animationId;
            animation.animationType = DOTweenAnimation.AnimationType.Scale;
            animation.endValueV3 = Vector3.one * 1.2f;
            animation.autoPlay = false;
            collectionItem.highlightAnimation = animation;
        }
        Engine.AddResource("Prefabs/CollectionItem", slot);
        slot.SetActive(true);
    }

    /// <summary>
    /// Starts the game with a saved profile, lets the configuration be changed, then loads the house
    /// in the station's place as Home does, recording the house events.
    /// </summary>
    private House Load(Action<UserState> profile = null, Action<Configuration> setup = null, bool tutorial = false, Action<GameObject, House> extra = null)
    {
        // Without a profile nothing is saved here, so a later Load in the same test starts from
        // what the previous run saved.
        if (profile != null)
        {
            var state = new UserState();
            profile(state);
            GameHost.SaveProfile(folder, JsonMapper.ToJson(state));
        }
        House house = null;
        CollectionsPopupView collections = null;
        // The callback runs after GameHost clears static state, so the scene contents and prefabs
        // registered here survive the reset.
        GameHost.Start(folder, () =>
        {
            Engine.SetSceneContent("02_PersistentUI", () =>
            {
                GameHost.PlaceTransition();
                collections = PlaceCollections();
            });
            AddPrefabs();
            // house is assigned only when the Station scene content runs, which is during the load
            // and steps below; until then it is null.
            Engine.SetSceneContent("Station", () => house = Build(tutorial, extra));
        });
        // Configuration changes land after the game has started but before the house loads, so the
        // house reads the changed values.
        setup?.Invoke(GameHost.Get<Configuration>());
        var dispatcher = GameHost.Get<IEventDispatcher>();
        // Listeners are added before the station loads, so events sent while the house starts up
        // are recorded too.
        foreach (var id in new[] { EventId.HOUSE_ZOOM_IN, EventId.HOUSE_ZOOM_OUT, EventId.ALERT_START_ALERT, EventId.HOUSE_UPDATE_STAFF_SKIN, EventId.HO_ITEM_FOUND })
        {
            dispatcher.AddListener(id, () => events.Add(id));
        }
        SceneManager.LoadSceneAsync("Station", LoadSceneMode.Additive);
        Engine.Step(2);
        // The popup comes from the persistent UI scene, so it is attached to the house handle only
        // now.
        house.collections = collections;
        house.popup = collections.content;
        return house;
    }

    private static bool Loaded(string scene)
    {
        return SceneManager.GetSceneByName(scene).isLoaded;
    }

    /// <summary>
    /// Reads the real camera's position rather than the controller's, so tests see where the view
    /// actually is.
    /// </summary>
    private static Vector3 CameraAt(House house)
    {
        return house.camera.mainCamera.transform.position;
    }

    /// <summary>
    /// A drag in three steps: a Began touch at from, a Moved touch at to, then no touches so the
    /// gesture ends.
    /// </summary>
    private static void Swipe(Vector2 from, Vector2 to)
    {
        Engine.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
        Engine.Step();
        Engine.SetTouches(new Touch { position = to, phase = TouchPhase.Moved });
        Engine.Step();
        Engine.SetTouches();
        Engine.Step();
    }

    /// <summary>
    /// The location that holds the item being asked for.
    /// </summary>
    private static HiddenObjectLocation AskedLocation(House house)
    {
        // First throws if no placed item matches, so a test that calls this while the current item
        // is not placed fails at this point.
        var item = GameHost.Get<HiddenObjects>().currentItem;
        return house.rooms.Values.SelectMany(r => r.locations).First(l => l.item != null && l.item.name.StartsWith(item.id));
    }

    // ------------------------
    // Moving around the house
    // ------------------------
    [Fact]
    public void TappedRoomZoomsInSwipeMovesToItsNeighbourAndZoomOutShowsHomeAgain()
    {
        var house = Load();
        Assert.Equal(house.overview.transform.position, CameraAt(house));

        // Touching reception's node, then 1.2 s of frames, lets the camera finish zooming into the
        // room.
        house.rooms["reception"].go.GetComponent<TouchableCameraNode>().OnTouched();
        Engine.Run(1.2f);
        Assert.Equal(house.rooms["reception"].node.transform.position, CameraAt(house));
        Assert.Equal(EventId.HOUSE_ZOOM_IN, events.Last());
        Assert.True(house.zoomOutButton.activeSelf);
        Assert.False(house.homeButton.activeSelf);
        Assert.True(house.zoomHint.activeSelf);
        // Zooming in is expected to write this marker into the saved profile.
        Assert.Contains("tutz0f", GameHost.SavedProfile);

        // A right-to-left swipe from reception at x -10 moves the camera to its right neighbour,
        // office at x 10.
        Swipe(new Vector2(1500, 500), new Vector2(500, 500));
        Engine.Run(1.1f);
        Assert.Equal(house.rooms["office"].node.transform.position, CameraAt(house));

        house.camera.MoveToOverviewNode();
        Engine.Run(1.1f);
        Assert.Equal(house.overview.transform.position, CameraAt(house));
        Assert.Equal(EventId.HOUSE_ZOOM_OUT, events.Last());
        Assert.True(house.homeButton.activeSelf);
        Assert.False(house.zoomOutButton.activeSelf);
        Assert.False(house.zoomHint.activeSelf);
    }

    [Fact]
    public void DragMovesTheCameraWithinItsLimitsAndAnOpenPopupLocksIt()
    {
        var house = Load();

        // Screen y rises from 300 to 900 over five frames. After the touch ends and a second of
        // frames passes, the camera rests clamped at cameraYMin, -10.
        foreach (var y in new[] { 300, 300, 600, 600, 900 })
        {
            Engine.SetTouches(new Touch { position = new Vector2(960, y), phase = TouchPhase.Moved });
            Engine.Step();
        }
        Engine.SetTouches();
        Engine.Run(1);
        Assert.Equal(-10, CameraAt(house).y, 3);

        // With a popup counted as open, touching a room must leave the camera where it was;
        // removing the popup lets the same touch zoom in.
        GameHost.Get<UIState>().AddActivePopup();
        house.rooms["reception"].go.GetComponent<TouchableCameraNode>().OnTouched();
        Engine.Run(1.2f);
        Assert.Equal(-10, CameraAt(house).y, 3);

        GameHost.Get<UIState>().RemoveActivePopup();
        house.rooms["reception"].go.GetComponent<TouchableCameraNode>().OnTouched();
        Engine.Run(1.2f);
        Assert.Equal(house.rooms["reception"].node.transform.position, CameraAt(house));
    }

    // ------------------------
    // Floors and rooms
    // ------------------------
    [Fact]
    public void OnlyUnlockedRoomsGetAFloorAndTheirCameraLinks()
    {
        // On the default profile lab is inactive and op active, so reception links up to op and
        // right to office, while office has no upward link.
        var house = Load();
        var reception = house.rooms["reception"].node;

        Assert.False(house.rooms["lab"].go.activeSelf);
        Assert.True(house.rooms["op"].go.activeSelf);
        Assert.Contains(reception.connections, c => c.direction == CameraNode.Connection.Direction.Up && c.node == house.rooms["op"].node);
        Assert.Contains(reception.connections, c => c.direction == CameraNode.Connection.Direction.Right && c.node == house.rooms["office"].node);
        Assert.DoesNotContain(house.rooms["office"].node.connections, c => c.direction == CameraNode.Connection.Direction.Up);
    }

    [Fact]
    public void RoomsShowTheirLockAndTheSearchedRoomLightsUpAfterTheHintTime()
    {
        var house = Load();
        var reception = house.rooms["reception"];

        // On the default profile an open room shows its furniture and no lock, while the closed
        // lab shows its lock and no furniture.
        Assert.True(reception.locked.activeSelf);
        Assert.False(reception.locking.activeSelf);
        Assert.False(reception.unveil.activeSelf);
        Assert.True(house.rooms["lab"].locking.activeSelf);
        Assert.False(house.rooms["lab"].locked.activeSelf);

        GameHost.Get<IEventDispatcher>().Dispatch(EventId.ROOM_HIGHLIGHT, "reception");
        // The highlight appears between 14.9 and 15.1 seconds after the request, so the hint delay
        // falls in that window.
        Engine.Run(14.9f);
        Assert.False(reception.highlight.activeSelf);
        Engine.Run(0.2f);
        Assert.True(reception.highlight.activeSelf);
        Assert.False(house.rooms["op"].highlight.activeSelf);

        // A found item clears the highlight at once, without stepping a frame.
        GameHost.Get<IEventDispatcher>().Dispatch(EventId.HO_ITEM_FOUND);
        Assert.False(reception.highlight.activeSelf);
    }

    [Fact]
    public void ABoughtRoomIsUnveiledOnceAndStaysOpenAfterARestart()
    {
        // Added through extra so the lab's unveil controller exists before the house starts; its
        // unveiled event calls the room view's OnUnveiled.
        Action<GameObject, House> curtain = (root, h) =>
        {
            var unveiler = h.rooms["lab"].go.AddComponent<RoomUnveilController>();
            unveiler.backgroundImage = Child(root, "Curtain Image").AddComponent<SpriteRenderer>();
            unveiler.spineAnimation = Child(root, "Curtain Spine").AddComponent<SkeletonAnimation>();
            unveiler.onRoomUnveiled.AddListener(h.rooms["lab"].view.OnUnveiled);
        };
        var house = Load(extra: curtain, setup: configuration =>
        {
            // Before the house loads, the package is added through the purchase event. Every item
            // outside the lab is put in the item history, which leaves only lab items to ask for.
            GameHost.Get<Purchase>().packageToAdd = configuration.purchases.packages.Find(p => p.id == "valueRooms02");
            GameHost.Get<IEventDispatcher>().Dispatch(EventId.PURCHASE_ADD_PACKAGE);
            GameHost.Get<HiddenObjects>().itemHistory.AddRange(configuration.hiddenObject.items.Keys.Where(id => !id.StartsWith("lab")));
        });
        var lab = house.rooms["lab"];
        Assert.True(lab.go.activeSelf);
        Assert.True(lab.unveil.activeSelf);
        Assert.True(lab.locked.activeSelf);
        Assert.False(lab.locking.activeSelf);

        // Touching the curtain and waiting 1.1 s unveils the lab and empties the list of rooms
        // waiting to be unveiled.
        lab.go.GetComponent<RoomUnveilController>().OnTouch();
        Engine.Run(1.1f);
        Assert.False(lab.unveil.activeSelf);
        Assert.True(lab.locked.activeSelf);
        Assert.Empty(GameHost.Get<global::House>().roomsToUnveil);

        var item = GameHost.Get<HiddenObjects>().currentItem;
        Assert.Equal("lab", item.roomId);
        lab.asker.OnClick();
        // The find opens the collections popup and asks for a new item, shown at its room's asker.
        AskedLocation(house).OnTouched();
        Engine.Step();
        Assert.True(house.popup.activeSelf);
        Assert.NotSame(item, GameHost.Get<HiddenObjects>().currentItem);
        Assert.Equal(1, house.rooms[GameHost.Get<HiddenObjects>().currentItem.roomId].asker.itemContainer.transform.childCount);

        // A second Load on the same folder without a profile restarts from the save: the lab stays
        // open and its curtain stays gone.
        lab = Load(extra: curtain).rooms["lab"];
        Assert.True(lab.go.activeSelf);
        Assert.False(lab.unveil.activeSelf);
        Assert.True(lab.locked.activeSelf);
    }

    // ------------------------
    // Hidden-object search
    // ------------------------
    [Fact]
    public void FindingTheAskedItemCollectsAndSavesItAndTheNextIsAsked()
    {
        var house = Load();
        var hiddenObjects = GameHost.Get<HiddenObjects>();
        var item = hiddenObjects.currentItem;
        // Five items are drawn for the set, and each is placed in one of the eight Large locations
        // (four rooms, two each).
        Assert.Equal(5, hiddenObjects.currentItems.Count);
        Assert.Equal(5, house.rooms.Values.SelectMany(r => r.locations).Count(l => l.item != null));
        var asker = house.rooms[item.roomId].asker;
        Assert.Equal(1, asker.itemContainer.transform.childCount);
        var location = AskedLocation(house);
        var other = house.rooms.Values.SelectMany(r => r.locations).First(l => l.item != null && l != location);

        // After the asker is clicked, only the asked item's touch trigger is on and the item bar
        // shows.
        asker.OnClick();
        Engine.Step();
        Assert.True(location.touchTrigger.activeSelf);
        Assert.False(other.touchTrigger.activeSelf);
        Assert.True(house.itemUI.activeSelf);

        // Touching a different item changes nothing; touching the asked one collects it, both in
        // memory and in the saved profile.
        other.OnTouched();
        Assert.Same(item, hiddenObjects.currentItem);
        location.OnTouched();
        Engine.Step();

        Assert.Contains(item.id, GameHost.Get<UserState>().collections.Find(c => c.id == item.roomId).collectedItems);
        Assert.Contains(item.id, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).collections.Find(c => c.id == item.roomId).collectedItems);
        Assert.Equal(new List<string> { item.id }, hiddenObjects.itemHistory);
        Assert.NotSame(item, hiddenObjects.currentItem);
        // The set shrinks from five to four, and the next item appears at its room's asker.
        Assert.Equal(4, hiddenObjects.currentItems.Count);
        Assert.False(house.itemUI.activeSelf);
        Assert.Equal(1, house.rooms[hiddenObjects.currentItem.roomId].asker.itemContainer.transform.childCount);
    }

    [Fact]
    public void EachDrawOfANewItemSetGivesEveryRemainingItemItsShare()
    {
        GameHost.Start(folder);
        var hiddenObjects = GameHost.Get<HiddenObjects>();
        var dispatcher = GameHost.Get<IEventDispatcher>();
        var settings = GameHost.Get<Configuration>().hiddenObject;
        // Only reception's three items are available and the history is empty, so every draw picks
        // from the same three.
        settings.amountItemsSpawnMin = 2;
        settings.amountItemsSpawnMax = 3;
        hiddenObjects.itemHistory.Clear();
        hiddenObjects.availableItems.Clear();
        hiddenObjects.availableItems.AddRange(new[] { "reception_badge", "reception_phone", "reception_plant" }.Select(id => new HiddenObjects.Item { id = id, roomId = "reception" }));

        // Two of three equal items are drawn, so the last one is in two sets of three.
        int withLast = 0;
        // At two sets in three, 1200 draws expect 800 sets holding reception_plant; the range 700
        // to 900 allows 100 either way.
        for (int i = 0; i < 1200; i++)
        {
            dispatcher.Dispatch(EventId.HO_INITIALIZE_NEW_ITEM_SET);
            withLast += hiddenObjects.currentItems.Count(item => item.id == "reception_plant");
        }
        Assert.InRange(withLast, 700, 900);
    }

    [Fact]
    public void ItemsOnlyGoWhereTheyFitAndTheRestAreDropped()
    {
        var house = Load(extra: (root, h) =>
        {
            foreach (var location in h.rooms.Values.SelectMany(r => r.locations))
            {
                // Every location becomes Small except office's first, which becomes Medium, so no
                // Large item fits anywhere.
                location.size = location == h.rooms["office"].locations[0] ? HiddenObjectSizeId.Medium : HiddenObjectSizeId.Small;
            }
        });

        var items = GameHost.Get<HiddenObjects>().currentItems;
        var filled = house.rooms.Values.SelectMany(r => r.locations).Where(l => l.item != null).ToList();
        Assert.NotEmpty(items);
        Assert.DoesNotContain(items, item => item.size == HiddenObjectSizeId.Large);
        Assert.Equal(items.Count, filled.Count);
        // Each placed item's size must not exceed its location's size, compared by the enum's
        // order.
        Assert.All(filled, l => Assert.True(items.First(item => l.item.name.StartsWith(item.id)).size <= l.size));
    }

    [Fact]
    public void AClosetOpensAndOnlyClosesWhileItsItemIsNotSearched()
    {
        HiddenObjectLocationContainer closet = null;
        GameObject closed = null;
        var house = Load(extra: (root, h) =>
        {
            closet = Child(root, "Closet").AddComponent<HiddenObjectLocationContainer>();
            closet.closedDecoration = closed = Child(closet.gameObject, "Closed");
            closet.openDecoration = Child(closet.gameObject, "Open");
            closet.hiddenObjectLocation = h.rooms["reception"].locations[0];
        });
        // The closet starts closed with its location hidden.
        Assert.True(closed.activeSelf);
        Assert.False(closet.hiddenObjectLocation.gameObject.activeSelf);

        // The first touch opens the closet and shows the location. While the location's touch is
        // active, a further touch keeps it open; only with touch inactive does a touch close it
        // again.
        closet.OnTouch();
        Assert.True(closet.hiddenObjectLocation.gameObject.activeSelf);
        closet.hiddenObjectLocation.SetTouchActive(true);
        closet.OnTouch();
        Assert.False(closed.activeSelf);
        closet.hiddenObjectLocation.SetTouchActive(false);
        closet.OnTouch();
        Assert.True(closed.activeSelf);
    }

    // ------------------------
    // Collections and staff
    // ------------------------
    [Fact]
    public void TheLastItemOfARoomCompletesItsCollectionAndUpgradesTheStaff()
    {
        var house = Load(state =>
        {
            // Nine items fill the reception, op and office collections. The current item's id is
            // then removed from its room's collection in memory, so finding it completes that
            // room.
            foreach (var id in new[] { "reception_badge", "reception_phone", "reception_plant", "op_scissors", "op_mask", "op_lamp", "office_pen", "office_book", "office_globe" })
            {
                state.AddItemToCollection(id, id.Split('_')[0]);
            }
        });
        var hiddenObjects = GameHost.Get<HiddenObjects>();
        var room = hiddenObjects.currentItem.roomId;
        GameHost.Get<UserState>().collections.Find(c => c.id == room).collectedItems.Remove(hiddenObjects.currentItem.id);

        house.rooms[room].asker.OnClick();
        AskedLocation(house).OnTouched();
        // Two seconds lets the completion open the popup and count it as the UI's active popup.
        Engine.Run(2);

        Assert.True(house.popup.activeSelf);
        Assert.True(GameHost.Get<UIState>().popupActive);
        // Level 1 lights the first badge only, and the popup's first row holds three collection
        // items.
        Assert.Equal(1, GameHost.Get<UserState>().GetCollectionUpgradeLevel(room));
        Assert.Contains(EventId.HOUSE_UPDATE_STAFF_SKIN, events);
        Assert.True(house.collections.badges[0].activeSelf);
        Assert.False(house.collections.badges[1].activeSelf);
        Assert.Equal(3, house.collections.row1.GetComponentsInChildren<CollectionItem>().Length);

        // Closing clears both the popup and the UI's active-popup flag.
        house.collections.OnClose();
        Assert.False(house.popup.activeSelf);
        Assert.False(GameHost.Get<UIState>().popupActive);
    }

    [Fact]
    public void HomeRewardsOpenTheCollectionsAndTheArrowsStepThroughTheRooms()
    {
        var house = Load(state => state.AddItemToCollection("op_mask", "op"));

        // Opening by event shows a page with no checked items. One right arrow and 0.5 s bring a
        // page where one item is checked and the staff skin matches op's staff in
        // EachRoomsStaffWearsItsCharacter.
        GameHost.Get<IEventDispatcher>().Dispatch(EventId.OPEN_COLLECTION_POPUP);
        Engine.Step();
        Assert.True(house.popup.activeSelf);
        Assert.Equal(0, house.collections.row1.GetComponentsInChildren<Toggle>().Count(t => t.isOn));
        Assert.Equal("charPAMx", house.collections.staffGuy.Skeleton.Skin.Name);

        house.collections.OnArrowRight();
        Engine.Run(0.5f);
        Assert.Equal(1, house.collections.row1.GetComponentsInChildren<Toggle>().Count(t => t.isOn));
        Assert.Equal("charPARKERy", house.collections.staffGuy.Skeleton.Skin.Name);
    }

    [Fact]
    public void EachRoomsStaffWearsItsCharacter()
    {
        var house = Load();

        Assert.Equal("charPAMx", house.rooms["reception"].staff.skeleton.Skin.Name);
        Assert.Equal("charPARKERy", house.rooms["op"].staff.skeleton.Skin.Name);
    }

    // ------------------------
    // Evidence room, music and sky
    // ------------------------
    [Fact]
    public void TheEvidenceRoomShowsTheLootOfTheProfile()
    {
        // Two donuts in the profile turn on the first two of three donut objects.
        var house = Load(state => state.donuts = 2);

        Assert.Equal(new[] { true, true, false }, house.donuts.Select(d => d.activeSelf));
    }

    [Fact]
    public void TheRadioSwitchesTheMusicAndEachVisitBringsTheNextSky()
    {
        var house = Load();
        // A visit shows the Yellow sky and not Blue.
        Assert.True(house.skies[SkyBackgroundId.Yellow].activeSelf);
        Assert.False(house.skies[SkyBackgroundId.Blue].activeSelf);

        // The first switch plays MusicHouse02, and the third brings BackgroundMusicMain back.
        house.view.OnSwitchBackgroundMusic();
        Assert.Equal(AudioId.MusicHouse02, GameHost.Get<global::House>().currentBackgroundMusic);
        house.view.OnSwitchBackgroundMusic();
        house.view.OnSwitchBackgroundMusic();
        Assert.Equal(AudioId.BackgroundMusicMain, GameHost.Get<global::House>().currentBackgroundMusic);
    }

    // ------------------------
    // Mission launch
    // ------------------------
    [Fact]
    public void TheAlertSendsTheTouchedVehicleOutAndItsMissionLoads()
    {
        // A timeout of exactly one second makes the alert start within the first second of frames.
        var house = Load(setup: configuration => configuration.hiddenObject.timeoutMin = configuration.hiddenObject.timeoutMax = 1);
        Assert.Equal("charNONEy", house.heli.spineController.skeletonAnimation.skeleton.Skin.Name);

        Engine.Run(1);
        Assert.Contains(EventId.ALERT_START_ALERT, events);
        // The alert is accepted without input, and 1.2 s later the camera rests on the alert node
        // at (30, 0).
        Assert.Equal(global::House.State.AlertAccepted, GameHost.Get<global::House>().state);
        Engine.Run(1.2f);
        Assert.Equal(house.alertNode.transform.position, CameraAt(house));

        // Touching the helicopter selects it and its default scene; after 7 s the helicopter
        // mission is loaded and Station is unloaded.
        house.view.OnVehicleTouched(house.heli);
        Assert.Equal(MissionVehicleId.Helicopter, GameHost.Get<Mission>().selectedVehicle);
        Assert.Equal("helicopter_default", GameHost.Get<Mission>().selectedScene.id);
        Engine.Run(7);

        Assert.True(Loaded("MissionHelicopter"));
        Assert.False(Loaded("Station"));
    }

    [Fact]
    public void TheAlertWaitsForAnOpenPopupAndAVehicleOnlyAnswersAnAlert()
    {
        var house = Load(setup: configuration => configuration.hiddenObject.timeoutMin = configuration.hiddenObject.timeoutMax = 1);
        // A vehicle touched before any alert selects nothing.
        house.view.OnVehicleTouched(house.truck);
        // With a popup open, two seconds pass the one-second timeout without an alert. Removing
        // the popup starts the alert within that call, with no frame stepped.
        GameHost.Get<UIState>().AddActivePopup();

        Engine.Run(2);
        Assert.DoesNotContain(EventId.ALERT_START_ALERT, events);
        Assert.Equal(MissionVehicleId.None, GameHost.Get<Mission>().selectedVehicle);

        GameHost.Get<UIState>().RemoveActivePopup();
        Assert.Contains(EventId.ALERT_START_ALERT, events);
    }

    // ------------------------
    // Tutorials
    // ------------------------
    [Fact]
    public void TheTutorialGuidesTwoFindsThenTheAlertAndRecordsItsMarker()
    {
        var house = Load(tutorial: true);
        // After 10.1 s the intro leaves the camera on reception, and two more seconds bring the
        // tap hint.
        Engine.Run(10.1f);
        Assert.Equal(house.rooms["reception"].node.transform.position, CameraAt(house));
        Engine.Run(2);
        Assert.True(house.tapHint.activeSelf);

        // The first asked item is in reception. Finding it, closing the popup and asking again
        // brings an op item and the swipe hint.
        house.rooms["reception"].asker.OnClick();
        Assert.False(house.tapHint.activeSelf);
        Assert.Equal("reception", AskedLocation(house).roomId);
        AskedLocation(house).OnTouched();
        house.collections.OnClose();
        house.rooms["reception"].asker.OnClick();
        Assert.True(house.swipeHint.activeSelf);
        Assert.Equal("op", AskedLocation(house).roomId);

        // A swipe from screen y 900 down to 300 hides the hint and moves the camera to op, the
        // room above reception.
        Swipe(new Vector2(960, 900), new Vector2(960, 300));
        Assert.False(house.swipeHint.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(house.rooms["op"].node.transform.position, CameraAt(house));

        // The second find shows the alert hint, and touching the truck hides it. After 6 s the
        // truck mission is loaded and the tutorial's marker is in the saved profile.
        AskedLocation(house).OnTouched();
        Assert.True(house.alertHint.activeSelf);
        house.view.OnVehicleTouched(house.truck);
        Assert.False(house.alertHint.activeSelf);
        Engine.Run(6);

        Assert.Contains("tuts0f", JsonMapper.ToObject<UserState>(GameHost.SavedProfile).progressMarker);
        Assert.True(Loaded("MissionTruck"));
    }

    [Fact]
    public void TheHouseButtonIsHiddenOnTheFirstVisitOnly()
    {
        GameObject button = null;
        // Each call starts the game again on the same folder, with 04_Home's hide-house-button
        // view registered, then loads that scene. The button stays hidden on the first visit and
        // shows on the second, so the first visit's record must survive the restart.
        Action visitHome = () =>
        {
            GameHost.Start(folder, () => Engine.SetSceneContent("04_Home", () =>
            {
                var go = new GameObject("Hide House Button");
                go.SetActive(false);
                go.AddComponent<TutorialHideHouseButtonView>().houseButton = button = Child(go, "House Button");
                go.SetActive(true);
            }));
            SceneManager.LoadSceneAsync("04_Home", LoadSceneMode.Additive);
            Engine.Step(2);
        };

        visitHome();
        Assert.False(button.activeSelf);
        visitHome();
        Assert.True(button.activeSelf);
    }
}
