/*
 * Runs the station's side scenes end to end inside the test host. Each test gives StartGame a
 * placer that builds the scene's objects under an inactive root and wires their fields. Enter then
 * shows the transition and loads that scene additively behind it, and the test taps, steps frames
 * and checks animations, audio, the saved profile and positions. StartGame must come before Enter,
 * because the audio library, the transition field and the scene content are only registered inside
 * the GameHost.Start callback. Each test instance holds its own data folder, one alarm clip used
 * for both alarm ids, and the transition view captured when the persistent UI scene is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DorteTro.Shared.Pool;
using LitJson;
using Lean.Touch;
using strange.extensions.dispatcher.eventdispatcher.api;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameHost;

/// <summary>
/// The scenes the station and the patrol lead to (chase on foot, spot the burglar, the wanted
/// poster) and the helicopter and boat missions: their objects placed as the host places them, the
/// scene entered behind the transition as the station enters it, then taps and frames.
/// </summary>
public class SideMissionTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for every fact, so each test gets its own folder
    /// from NewDataFolder.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();
    /// <summary>
    /// One second of mono audio at 44100 Hz, not streamed. Both alarm ids map to this one clip, so
    /// Playing(alarm) cannot tell the helicopter alarm from the boat alarm.
    /// </summary>
    private readonly AudioClip alarm = AudioClip.Create("alarm", 44100, 1, 44100, false);
    /// <summary>
    /// Assigned inside the 02_PersistentUI content callback, so it stays null until GameHost.Start
    /// has placed that scene.
    /// </summary>
    private UITransitionView transition;

    private static Transform Root(string name)
    {
        var root = new GameObject(name);
        // Components added to an inactive GameObject don't run Awake or OnEnable until it is
        // activated. Each placer therefore wires every field first and calls SetActive(true) last.
        root.SetActive(false);
        return root.transform;
    }

    /// <summary>
    /// Reads the name of the active skin from the runtime Skeleton. It throws a
    /// NullReferenceException if no skin has been set.
    /// </summary>
    private static string Skin(SkeletonAnimation skeleton) => skeleton.skeleton.Skin.Name;

    /// <summary>
    /// True when any AudioSource on the Audio Service root of the 01_Init scene holds the clip and
    /// is playing. First throws if that root object is not found.
    /// </summary>
    private static bool Playing(AudioClip clip) =>
        SceneManager.GetSceneByName("01_Init").GetRootGameObjects().First(go => go.name == "Audio Service")
            .GetComponents<AudioSource>().Any(source => source.clip == clip && source.isPlaying);

    // ------------------------------------------------------------------
    // The host's part
    // ------------------------------------------------------------------

    /// <summary>
    /// Starts the game with the transition, the alarms and the scene's objects in place.
    /// </summary>
    private void StartGame(string scene, Action placeScene)
    {
        GameHost.Start(folder, () =>
        {
            var library = new GameObject("AudioLibrary").AddComponent<AudioLibrary>();
            // Both alarm ids share the one clip, so the helicopter and boat tests both check the
            // same AudioClip.
            foreach (var id in new[] { AudioId.HelicopterAlarm, AudioId.BoatAlarmUS })
            {
                library.items.Add(new AudioLibrary.Item { id = id, clip = alarm });
            }
            // Registered under the resource name AudioLibrary, so code that loads that name gets
            // this object with its two items.
            Engine.AddResource("AudioLibrary", library.gameObject);
            // Whenever 02_PersistentUI is placed, the transition is created and its view is kept
            // in the field the tests read.
            Engine.SetSceneContent("02_PersistentUI", () => transition = GameHost.PlaceTransition());
            // The scene under test gets the test's placer, so its objects exist once Enter has
            // loaded it.
            Engine.SetSceneContent(scene, placeScene);
        });
    }

    /// <summary>
    /// What the station does: the transition covers the screen, then the scene loads behind it.
    /// </summary>
    private static void Enter(string scene)
    {
        // The load is stored as the continue action rather than started now, so it only runs once
        // the transition has covered the screen. Additive mode keeps the scenes already loaded
        // alongside it.
        GameHost.Get<UIState>().continueAction = () => SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        GameHost.Get<IEventDispatcher>().Dispatch(EventId.UI_TRANSITION_SHOW);
        // Two seconds of frames let the transition cover the screen, load the scene and uncover
        // it. The tests then assert that the transition content is inactive again.
        Engine.Run(2f);
    }

    private static void AssertBackAtTheStation(string scene)
    {
        // 1.5 seconds after the popup is touched, the return must have finished: Station is loaded
        // and the side scene is unloaded.
        Engine.Run(1.5f);
        Assert.True(SceneManager.GetSceneByName("Station").isLoaded);
        Assert.False(SceneManager.GetSceneByName(scene).isLoaded);
    }

    /// <summary>
    /// One skeleton per atlas, scene skeletons or UI ones.
    /// </summary>
    private static CharacterSpineSkeletonController Skeletons(Transform parent, bool ui)
    {
        var controller = Add<CharacterSpineSkeletonController>(parent, "Skeletons");
        controller.skeletons = new List<CharacterSpineSkeletonController.GenderSkeletonData>();
        // One GenderSkeletonData per AtlasTypeId value. A UI controller fills only
        // skeletonAnimationUI and a scene controller only skeletonAnimation, leaving the other
        // field null.
        foreach (AtlasTypeId type in Enum.GetValues(typeof(AtlasTypeId)))
        {
            controller.skeletons.Add(new CharacterSpineSkeletonController.GenderSkeletonData
            {
                type = type,
                skeletonAnimation = ui ? null : Add<SkeletonAnimation>(controller.transform, type.ToString()),
                skeletonAnimationUI = ui ? Add<SkeletonGraphic>(controller.transform, type.ToString()) : null
            });
        }
        return controller;
    }

    private static FadeableCanvasGroup Content(Transform parent)
    {
        // The content starts hidden, and the tests read its activeSelf to tell whether a popup is
        // showing.
        var content = Add<CanvasGroup>(parent, "Content").gameObject.AddComponent<FadeableCanvasGroup>();
        content.gameObject.SetActive(false);
        return content;
    }

    private static CelebrateGangsterCaughtController Celebration(Transform parent)
    {
        var popup = Add<CelebrateGangsterCaughtController>(parent, "Celebration");
        popup.content = Content(popup.transform);
        popup.showAnimations = new List<DOTweenAnimation>();
        // The popup's skeletons are UI skeletons placed under the content, so they are hidden and
        // shown with it.
        popup.spineAnimationData = Skeletons(popup.content.transform, true);
        popup.prisonBackground = new GameObject("Bars back");
        popup.prisonForeground = new GameObject("Bars front");
        return popup;
    }

    private static ChaseOnFootView PlaceChase()
    {
        // Builds three cop mob members, each with a Rigidbody2D and a CapsuleCollider2D that the
        // obstacle trigger tests use. It also adds the running crook with its own skeletons, the
        // action cloud and the celebration popup.
        var root = Root("ChaseOnFoot");
        var view = root.gameObject.AddComponent<ChaseOnFootView>();
        view.sceneryMovers = new List<SceneryMover>();
        view.mob = Add<MobController>(root, "Mob");
        var cops = Skeletons(root, false);
        // The cops' skeleton set is only handed to members as spineAnimationDataPrefab, so it is
        // kept inactive.
        cops.gameObject.SetActive(false);
        view.mob.members = new List<MobMember>();
        // Three members: the jump test needs a leader plus two that remain, and the chase test
        // reads index 0 and index 2.
        for (int i = 0; i < 3; i++)
        {
            var cop = Add<Rigidbody2D>(view.mob.transform, "Cop");
            cop.gameObject.AddComponent<CapsuleCollider2D>();
            var member = cop.gameObject.AddComponent<MobMember>();
            member.spineAnimationDataPrefab = cops;
            member.HitParticlePrefab = new GameObject("Hit");
            view.mob.members.Add(member);
        }
        view.gangster = Add<Rigidbody2D>(root, "Crook").gameObject.AddComponent<RunningGangsterController>();
        view.gangster.characterSpineSkeletonController = Skeletons(view.gangster.transform, false);
        view.actionCloud = Hidden(root, "Cloud");
        view.celebrationPopup = Celebration(root);
        root.gameObject.SetActive(true);
        return view;
    }

    /// <summary>
    /// Four rooms of one hiding spot each on a 2 x 2 grid of positions 20 apart and 10 high, a
    /// roof, two burglar icons, and the house's camera with its swipe controller and an overview.
    /// </summary>
    private static SpotTheBurglarView PlaceMansion()
    {
        var root = Root("SpotTheBurglar");
        var view = root.gameObject.AddComponent<SpotTheBurglarView>();
        var camera = Add<Camera>(root, "Main Camera");
        // Tagged MainCamera so that Camera.main finds it; the swipe test checks the position of
        // Camera.main's transform.
        camera.tag = "MainCamera";
        // Lean Touch needs an active LeanTouch component in the scene to track fingers, and the
        // swipes in the room test rely on it.
        Add<LeanTouch>(root);
        var cameraController = Add<AspectRatioWidthScaler>(root, "Camera Controller").gameObject.AddComponent<CameraControllerHouseView>();
        cameraController.mainCamera = camera;
        // The overview is also the starting node. At (10, 10) it sits in the middle of the grid's
        // four room positions (0,0), (20,0), (0,10) and (20,10).
        cameraController.startingNode = cameraController.overviewNode = Add<CameraNode>(root, "Overview");
        cameraController.overviewNode.transform.position = new Vector3(10, 10, 0);
        cameraController.touchFollower = Add<BoxCollider2D>(root, "Touch").gameObject.AddComponent<TouchFollower>();
        Add<SwipeControllerHouse>(root).cameraController = cameraController;

        view.rooms = new List<MansionRoom>();
        view.roomPosition = new List<MansionRoomPosition>();
        for (int i = 0; i < 4; i++)
        {
            // Each room gets a touchable camera node of size 4 with no connections, and a hiding
            // spot. The spot's TouchTrigger calls OnTouched, which is what Engine.PointerDown
            // reaches in the tests.
            var room = Add<MansionRoom>(root, "Room " + i);
            var touchable = room.gameObject.AddComponent<TouchableCameraNode>();
            touchable.cameraController = cameraController;
            touchable.cameraNode = Add<CameraNode>(room.transform);
            touchable.cameraNode.cameraSize = 4;
            touchable.cameraNode.connections = new List<CameraNode.Connection>();
            var spot = Add<BurglarHidingSpot>(room.transform, "Spot");
            spot.burglar = Add<GangsterController>(spot.transform, "Burglar");
            spot.burglar.characterSpineSkeletonController = Skeletons(spot.burglar.transform, false);
            var trigger = Add<BoxCollider2D>(spot.transform, "Touch").gameObject.AddComponent<TouchTrigger>();
            trigger.onTouchEvent = new UnityEvent();
            trigger.onTouchEvent.AddListener(spot.OnTouched);
            view.rooms.Add(room);
            view.roomPosition.Add(Add<MansionRoomPosition>(root));
            // i % 2 gives the column and i / 2 the row. For i = 0 to 3 this yields (0,0), (20,0),
            // (0,10) and (20,10), so room 1 lies right of room 0 and room 3 lies above room 1.
            view.roomPosition[i].transform.position = new Vector3(i % 2 * 20, i / 2 * 10, 0);
        }
        view.roofs = new List<GameObject> { new GameObject("Roof") };
        // Two roof positions. The second, at (10, 20), sits above the middle of the grid, and the
        // test expects the single roof to end up there.
        view.roofPosition = new List<MansionRoomPosition> { Add<MansionRoomPosition>(root), Add<MansionRoomPosition>(root) };
        view.roofPosition[1].transform.position = new Vector3(10, 20, 0);
        view.celebrationPopup = Celebration(root);
        // Two icons and two dots. The test expects only two of the four hiding spots to stay
        // active after entering.
        view.burglersToCatchUI = new[] { Hidden(root, "Burglar 1"), Hidden(root, "Burglar 2") };
        view.burglersToCatchUIDot = new[] { Hidden(root, "Caught 1"), Hidden(root, "Caught 2") };
        root.gameObject.SetActive(true);
        return view;
    }

    private static Button Button(Transform parent, string name)
    {
        var button = Add<Image>(parent, name).gameObject.AddComponent<Button>();
        Add<Text>(button.transform);
        return button;
    }

    private static WantedView PlaceWanted()
    {
        var root = Root("Wanted");
        var view = root.gameObject.AddComponent<WantedView>();
        view.jalousie = Add<Image>(root, "Jalousie").gameObject;
        // Three match buttons and three character buttons, one per lookalike. OnMatchClicked takes
        // a 1-based index, so button n stands for crook n - 1.
        view.matchButtons = Enumerable.Range(0, 3).Select(i => Button(root, "Match")).ToArray();
        view.characterButtons = Enumerable.Range(0, 3).Select(i => Button(root, "Character")).ToArray();
        view.fillNormal = Add<Image>(root, "Fill");
        view.fillRed = Add<Image>(root, "Fill red");
        view.clock = Hidden(root, "Clock");
        view.startButton = Button(root, "Start");
        view.closeButton = Button(root, "Close");
        view.time = Add<Text>(root, "Time");
        var selection = Add<CrooksSelection>(root);
        // The test expects the poster to wear a skin named as this value followed by a dash and
        // more text. Exactly one of the three crooks must share that skin.
        selection.skinName = SkinName.charGERDy;
        selection.poster = Add<SkeletonGraphic>(Add<Image>(root, "Poster").transform);
        selection.posterSuccess = Add<SkeletonGraphic>(Add<Image>(root, "Poster caught").transform);
        selection.crooks = Enumerable.Range(0, 3).Select(i => Add<SkeletonGraphic>(root, "Crook")).ToList();
        view.crooksSelections = new List<CrooksSelection> { selection };
        // Built like Celebration but with no skeleton controller. Its content's activeSelf tells
        // whether the success popup is shown.
        view.success = Add<CelebrateGangsterCaughtControllerWantedGame>(root, "Success");
        view.success.content = Content(view.success.transform);
        view.success.showAnimations = new List<DOTweenAnimation>();
        view.success.prisonBackground = new GameObject("Bars back");
        view.success.prisonForeground = new GameObject("Bars front");
        root.gameObject.SetActive(true);
        return view;
    }

    /// <summary>
    /// The lookalike that wears the poster's skin.
    /// </summary>
    private static int Wanted(WantedView view)
    {
        var selection = view.crooksSelections[0];
        // Compares each crook's skin name with the poster's. FindIndex gives -1 when no crook
        // matches, and the tests add 1 to the result before clicking.
        return selection.crooks.FindIndex(crook => crook.Skeleton.Skin.Name == selection.poster.Skeleton.Skin.Name);
    }

    /// <summary>
    /// The helicopter between its height limits 4 and -4 with the touch area under the main
    /// camera, its water hose at 10 drops a second that live 0.5 s, and its mission spot.
    /// </summary>
    private static MissionHeliController PlaceHeli()
    {
        var root = Root("MissionHelicopter");
        var camera = Add<Camera>(root, "Main Camera");
        camera.tag = "MainCamera";
        var heli = Add<MissionHeliController>(root, "Heli");
        heli.objectFollower = camera.gameObject.AddComponent<ObjectFollower>();
        // Nested as container, then hover, then spine. The tests read the container's world
        // position for flight and landing, and the hover object's local y for bobbing between -1
        // and 1.
        heli.container = new GameObject("Container");
        heli.container.transform.SetParent(heli.transform, false);
        heli.hooverContainer = new GameObject("Hover");
        heli.hooverContainer.transform.SetParent(heli.container.transform, false);
        heli.spine = Add<HeliSpineController>(heli.hooverContainer.transform, "Spine");
        heli.spine.skeletonAnimation = heli.spine.gameObject.AddComponent<SkeletonAnimation>();
        heli.touchTrigger = new GameObject("Touch");
        heli.touchFollower = Add<BoxCollider2D>(root, "Touch area").gameObject.AddComponent<TouchFollower>();
        ((BoxCollider2D)heli.touchFollower.GetComponent<Collider2D>()).size = new Vector2(100, 100);
        heli.movementLimitTop = Add<CharacterMovementPosition>(root, "Top");
        // With limits at y 4 and -4, a touch near the top of the screen is expected to bring the
        // container's y between 2 and 4.
        heli.movementLimitTop.transform.position = new Vector3(0, 4, 0);
        heli.movementLimitBottom = Add<CharacterMovementPosition>(root, "Bottom");
        heli.movementLimitBottom.transform.position = new Vector3(0, -4, 0);
        heli.missionPosition = Add<CharacterMovementPosition>(root, "Mission");
        // After StopAtMission and three seconds, the test expects the container to be exactly at
        // (-30, -2).
        heli.missionPosition.transform.position = new Vector3(-30, -2, 0);

        var water = Add<WaterController>(heli.hooverContainer.transform, "Water");
        // Drops live 0.5 s each, so only a handful are alive at once. The test checks that the
        // nozzle holds 4 to 7 of them.
        water.emissionRate = 10;
        water.duration = 0.5f;
        water.targetFollower = heli.touchFollower;
        water.spawnPoint = new GameObject("Nozzle");
        water.pool = Add<PrefabInstancePool>(root, "Pool");
        water.pool.prefab = new GameObject("Drop");
        water.pool.prefab.AddComponent<WaterParticle>();
        // The drop prefab is set on the pool and also registered as the resource Prefabs/Drop.
        Engine.AddResource("Prefabs/Drop", water.pool.prefab);
        root.gameObject.SetActive(true);
        return heli;
    }

    private static MissionBoatController PlaceBoat()
    {
        var root = Root("MissionBoat");
        // The boat is a Rigidbody2D with a single WheelJoint2D. The test reads that joint's motor
        // speed: -800 while touched, -400 after release, and 0 once stopped.
        var boat = Add<Rigidbody2D>(root, "Boat").gameObject.AddComponent<MissionBoatController>();
        boat.wheelJoints = new[] { boat.gameObject.AddComponent<WheelJoint2D>() };
        boat.objectFollower = Add<ObjectFollower>(root, "Camera");
        boat.waveMover = Add<WaveMover>(boat.transform);
        boat.waterParticles = new ParticleSystem[0];
        boat.driverSkeletonAnimation = Add<SkeletonAnimation>(boat.transform, "Driver");
        boat.alarmLightSkeletonAnimation = Add<SkeletonAnimation>(boat.transform, "Alarm light");
        boat.touchTrigger = new GameObject("Touch");
        root.gameObject.SetActive(true);
        return boat;
    }

    // ------------------------------------------------------------------
    // Chase on foot
    // ------------------------------------------------------------------
    [Fact]
    public void CaughtCrookGoesToJailWithHisLootAndTheChaseReturnsToTheStation()
    {
        ChaseOnFootView view = null;
        StartGame("ChaseOnFoot", () => view = PlaceChase());
        // Set before Enter so the chase scene dresses the crook in the charGERDy skin.
        GameHost.Get<Mission>().selectedMissionGangster = CharacterId.Gerd;

        Enter("ChaseOnFoot");
        // Entering has finished the transition: its content is hidden again.
        Assert.False(transition.content.activeSelf);
        Assert.Equal("charGERDy", Skin(view.gangster.skeletonAnimation));
        Assert.Equal("lootrun", view.gangster.skeletonAnimation.AnimationName);
        Assert.Equal("run", view.mob.members[2].skeletonAnimation.AnimationName);

        // The chase lasts 15 to 25 seconds; the cloud follows after 0.5 s, the popup 2 s later.
        Engine.Run(25f);
        // After the longest possible chase, the crook plays lootshock, Gerd is recorded as caught,
        // and the saved profile shows one gold bar.
        Assert.Equal("lootshock", view.gangster.skeletonAnimation.AnimationName);
        Assert.Equal(new List<CharacterId> { CharacterId.Gerd }, GameHost.Get<Mission>().gangstersCaught);
        Assert.Equal(1, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).goldbars);
        // 2.5 s covers the cloud's 0.5 s delay plus the popup's 2 s delay that follows it.
        Engine.Run(2.5f);
        Assert.True(view.actionCloud.activeSelf);
        Assert.Equal("catch", view.mob.members[0].skeletonAnimation.AnimationName);
        Assert.True(view.celebrationPopup.content.gameObject.activeSelf);

        // Touching the popup leads back to the station, which AssertBackAtTheStation then checks.
        view.celebrationPopup.HandleTouch();
        AssertBackAtTheStation("ChaseOnFoot");
    }

    [Fact]
    public void TapMakesTheMobJumpAndALeaderHitMidJumpStumblesOutAfterTheJump()
    {
        ChaseOnFootView view = null;
        StartGame("ChaseOnFoot", () => view = PlaceChase());
        Enter("ChaseOnFoot");
        // Copied with ToList because the mob's own list drops the stumbling leader, and the later
        // checks compare against the original order.
        var members = view.mob.members.ToList();
        var obstacle = new GameObject("Obstacle").AddComponent<BoxCollider2D>();
        obstacle.gameObject.AddComponent<ChaseObstacle>();

        view.mob.OnTouch();
        // Three frames let the jump begin before the first member's animation is read.
        Engine.Step(3);
        Assert.Equal("jump", members[0].skeletonAnimation.AnimationName);
        // Member 1 hits the obstacle first and member 0 second. Only member 0 is checked: it
        // stumbles but is still counted until the jump ends.
        Engine.TriggerEnter(members[1].GetComponent<CapsuleCollider2D>(), obstacle);
        Engine.TriggerEnter(members[0].GetComponent<CapsuleCollider2D>(), obstacle);
        Assert.Equal("stumble", members[0].skeletonAnimation.AnimationName);
        Assert.Equal(3, view.mob.members.Count);

        Engine.Run(1.5f);
        // 1.5 s later the leader has left the list and the other two remain in their original
        // order.
        Assert.Equal(members.Skip(1), view.mob.members);
        // The catch is requested while the group closes up. After 5 s the old leader is inactive
        // and the new leader, member 1, plays catch.
        view.mob.CatchGangster();
        Engine.Run(5f);
        Assert.False(members[0].gameObject.activeSelf);
        // The catch asked for while the group closed up follows once it has.
        Assert.Equal("catch", members[1].skeletonAnimation.AnimationName);
    }

    // ------------------------------------------------------------------
    // Spot the burglar
    // ------------------------------------------------------------------
    [Fact]
    public void EverySpottedBurglarGoesToJailAndTheLastLeadsBackToTheStation()
    {
        SpotTheBurglarView view = null;
        StartGame("SpotTheBurglar", () => view = PlaceMansion());
        // Set before Enter so that one of the two active hiding spots holds Gisela.
        GameHost.Get<Mission>().selectedMissionGangster = CharacterId.Gisela;

        Enter("SpotTheBurglar");
        Assert.False(transition.content.activeSelf);
        var spots = view.GetComponentsInChildren<BurglarHidingSpot>();
        // GetComponentsInChildren skips inactive objects by default, so this count confirms that
        // only two of the four spots stay active.
        Assert.Equal(2, spots.Length);
        Assert.Contains(spots, spot => spot.gangsterData.characterId == CharacterId.Gisela);
        Assert.NotEqual(spots[0].gangsterData.characterId, spots[1].gangsterData.characterId);
        Assert.All(spots, spot => Assert.Equal(SpineSkineUtils.GetCharacterSkinString(spot.gangsterData.characterId), Skin(spot.burglar.skeletonAnimation)));
        Assert.All(view.burglersToCatchUI, icon => Assert.True(icon.activeSelf));

        // Tapping the first spot's trigger hides the spot, shows the popup, and fills the first
        // icon and dot only.
        Engine.PointerDown(spots[0].GetComponentInChildren<TouchTrigger>().gameObject);
        Assert.False(spots[0].gameObject.activeSelf);
        Assert.True(view.celebrationPopup.content.gameObject.activeSelf);
        Assert.Equal(new[] { true, false }, view.burglersToCatchUI.Select(icon => icon.activeSelf));
        Assert.Equal(new[] { true, false }, view.burglersToCatchUIDot.Select(dot => dot.activeSelf));
        view.celebrationPopup.HandleTouch();
        // One second after the touch, the popup's content has hidden again.
        Engine.Run(1f);
        Assert.False(view.celebrationPopup.content.gameObject.activeSelf);

        Engine.PointerDown(spots[1].GetComponentInChildren<TouchTrigger>().gameObject);
        // Both spots were tapped in array order, so gangstersCaught must list them in that same
        // order.
        var caught = spots.Select(spot => spot.gangsterData.characterId).ToList();
        Assert.Equal(caught, GameHost.Get<Mission>().gangstersCaught);
        var profile = JsonMapper.ToObject<UserState>(GameHost.SavedProfile);
        // Only caught burglars whose loot type is Paintings add to the saved profile's paintings
        // count.
        Assert.Equal(caught.Count(crook => crook.GetLootTypeId() == LootTypeId.Paintings), profile.paintings);
        view.celebrationPopup.HandleTouch();
        AssertBackAtTheStation("SpotTheBurglar");
    }

    [Fact]
    public void MansionRoomsStandOnTheirPositionsAndSwipesLeadFromRoomToRoom()
    {
        SpotTheBurglarView view = null;
        StartGame("SpotTheBurglar", () => view = PlaceMansion());
        Enter("SpotTheBurglar");
        var camera = Camera.main.transform;
        // The single roof is expected to stand on the second roof position at (10, 20).
        Assert.Equal(new Vector3(10, 20, 0), view.roofs[0].transform.position);

        // Room 0 sits at the origin. Touching its node zooms the camera there within 1.5 s.
        view.rooms.Single(room => room.transform.position == Vector3.zero).GetComponent<TouchableCameraNode>().OnTouched();
        Engine.Run(1.5f);
        Assert.Equal(Vector3.zero, camera.position);
        // Left to the room on the right, down to the room above, right to the room on the left.
        foreach (var (delta, room) in new[] { (new Vector2(-400, 0), 1), (new Vector2(0, -400), 3), (new Vector2(400, 0), 2) })
        {
            // Each swipe starts at (960, 540). A -400 x swipe leads to room 1 at (20,0), then -400
            // y to room 3 at (20,10), then +400 x to room 2 at (0,10).
            var start = new Vector2(960, 540);
            Engine.SetTouches(new Touch { position = start, phase = TouchPhase.Began });
            // One frame passes between Began and Ended, so the touch is seen pressed before it is
            // released.
            Engine.Step();
            Engine.SetTouches(new Touch { position = new Vector2(start.x + delta.x, start.y + delta.y), phase = TouchPhase.Ended });
            // The camera has 1.5 s to reach the new room's position.
            Engine.Run(1.5f);
            Assert.Equal(view.roomPosition[room].transform.position, camera.position);
        }
    }

    // ------------------------------------------------------------------
    // Wanted poster
    // ------------------------------------------------------------------
    [Fact]
    public void WrongPickStartsANewRoundAndTheRightOneCelebratesAndReturnsToTheStation()
    {
        WantedView view = null;
        StartGame("Wanted", () => view = PlaceWanted());
        Enter("Wanted");
        var poster = view.crooksSelections[0].poster;
        Assert.False(transition.content.activeSelf);
        Assert.True(view.startButton.gameObject.activeSelf);
        Assert.StartsWith("charGERDy-", poster.Skeleton.Skin.Name);
        Assert.Single(view.crooksSelections[0].crooks, crook => crook.Skeleton.Skin.Name == poster.Skeleton.Skin.Name);

        view.OpenJalousie();
        // The shutter finishes opening within 1.1 s and then sits at Screen.height.
        Engine.Run(1.1f);
        Assert.Equal(Screen.height, view.jalousie.transform.position.y);
        Assert.All(view.matchButtons, button => Assert.True(button.gameObject.activeSelf));
        // (w + 1) % 3 + 1 is a wrong 1-based pick. For w = 2 it gives 1, which is crook 0; for w =
        // 0 it gives 2, which is crook 1.
        view.OnMatchClicked((Wanted(view) + 1) % 3 + 1);
        // A wrong pick hides the poster at once. After 1.1 s the shutter is closed at 0, and the
        // start button and poster are back for a new round.
        Assert.False(poster.transform.parent.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(0f, view.jalousie.transform.position.y);
        Assert.True(view.startButton.gameObject.activeSelf);
        Assert.True(poster.transform.parent.gameObject.activeSelf);

        view.OpenJalousie();
        Engine.Run(1.1f);
        // Wanted(view) + 1 is the correct 1-based pick, which shows the success popup and hides
        // the clock.
        view.OnMatchClicked(Wanted(view) + 1);
        Assert.True(view.success.content.gameObject.activeSelf);
        Assert.False(view.clock.activeSelf);
        view.success.HandleTouch();
        AssertBackAtTheStation("Wanted");
    }

    [Fact]
    public void ClockCountsDownBlinksRedAtTheEndAndTheTimeoutOnlyClosesTheShutter()
    {
        WantedView view = null;
        StartGame("Wanted", () => view = PlaceWanted());
        Enter("Wanted");

        view.OpenJalousie();
        Engine.Run(1.1f);
        // The countdown starts at 10. Seven seconds later it reads 3, and a normal fill of 0.7
        // matches 7 of the 10 seconds gone.
        Assert.Equal("10", view.time.text);
        Engine.Run(7f);
        Assert.Equal("3", view.time.text);
        Assert.True(view.fillNormal.gameObject.activeSelf);
        Assert.Equal(0.7f, view.fillNormal.fillAmount, 3);
        Engine.Run(3f);
        Assert.Equal("0", view.time.text);
        // When the clock reaches 0, the red fill is shown.
        Assert.True(view.fillRed.gameObject.activeSelf);
        Engine.Run(2.1f);
        // 2.1 s after the timeout the shutter is closed, the close and start buttons are hidden,
        // and the match buttons stay active.
        Assert.Equal(0f, view.jalousie.transform.position.y);
        Assert.False(view.closeButton.gameObject.activeSelf);
        Assert.False(view.startButton.gameObject.activeSelf);
        Assert.All(view.matchButtons, button => Assert.True(button.gameObject.activeSelf));

        // Even after the timeout, a correct pick still opens the success popup.
        view.OnMatchClicked(Wanted(view) + 1);
        Assert.True(view.success.content.gameObject.activeSelf);
    }

    // ------------------------------------------------------------------
    // Helicopter and boat
    // ------------------------------------------------------------------
    [Fact]
    public void HelicopterFollowsTheTouchWithItsAlarmSpraysWaterFromItsPoolAndLandsAtTheMission()
    {
        MissionHeliController heli = null;
        StartGame("MissionHelicopter", () => heli = PlaceHeli());
        Enter("MissionHelicopter");
        var container = heli.container.transform;
        Assert.Equal("fly", heli.spine.skeletonAnimation.AnimationName);
        // On entering, the heli plays fly and its container is still left of x = -1.
        Assert.True(container.position.x < -1f);

        heli.OnTouch();
        // A touch high on the screen, held for a second, sounds the alarm and lifts the container
        // toward the top limit.
        Engine.SetTouches(new Touch { position = new Vector2(960, 1060), phase = TouchPhase.Moved });
        Engine.Run(1f);
        Assert.True(Playing(alarm));
        Assert.InRange(container.position.y, 2f, 4f);
        heli.OnTouchRelease();
        Engine.SetTouches();
        Assert.False(Playing(alarm));
        // Releasing stops the alarm at once and puts the touch follower back at y 0.
        Assert.Equal(0f, heli.touchFollower.position.y);

        // About eight drops a second that live half a second: the pool hands the same few around.
        var nozzle = heli.GetComponentInChildren<WaterController>().spawnPoint.transform;
        Assert.InRange(nozzle.childCount, 4, 7);

        heli.OnTouch();
        // The heli is touched and then sent to the mission. The alarm still ends, and the pilot
        // stands there after 3 s.
        heli.StopAtMission();
        Engine.Run(3f);
        Assert.Equal(heli.missionPosition.transform.position, container.position);
        Assert.Equal("stand-pilot", heli.spine.skeletonAnimation.AnimationName);
        Assert.False(Playing(alarm));

        // Leaving, it answers the touch again and hovers from -1 to 1 once more.
        heli.LeaveMission();
        // After LeaveMission, a touch sounds the alarm again.
        heli.OnTouch();
        Assert.True(Playing(alarm));
        var heights = new List<float>();
        // 200 frames sample the hover object's local y. The hover must pass beyond -0.95 and 0.95
        // within them.
        for (int i = 0; i < 200; i++)
        {
            Engine.Step();
            heights.Add(heli.hooverContainer.transform.localPosition.y);
        }
        Assert.True(heights.Min() < -0.95f && heights.Max() > 0.95f);
    }

    [Fact]
    public void BoatSpeedsUpWithItsAlarmWhileTouchedAndSlowsDownOnRelease()
    {
        MissionBoatController boat = null;
        StartGame("MissionBoat", () => boat = PlaceBoat());
        Enter("MissionBoat");

        boat.OnTouch();
        // After 1.6 s of touch the motor runs at -800, the alarm light plays on, and the alarm
        // clip is playing.
        Engine.Run(1.6f);
        Assert.Equal(-800f, boat.wheelJoints[0].motor.motorSpeed);
        Assert.Equal("on", boat.alarmLightSkeletonAnimation.AnimationName);
        Assert.True(Playing(alarm));

        boat.OnTouchReleased();
        // 1.6 s after release the motor is back at -400, the light plays off, and the alarm has
        // stopped.
        Engine.Run(1.6f);
        Assert.Equal(-400f, boat.wheelJoints[0].motor.motorSpeed);
        Assert.Equal("off", boat.alarmLightSkeletonAnimation.AnimationName);
        Assert.False(Playing(alarm));

        // From half speed the stop takes a quarter of the speed change.
        boat.SetSpeed(MissionBoatController.Speed.Zero);
        // 0.4 s is a quarter of the 1.6 s that the other speed changes are given, and the motor
        // must reach 0 by then.
        Engine.Run(0.4f);
        Assert.Equal(0f, boat.wheelJoints[0].motor.motorSpeed);
    }
}
