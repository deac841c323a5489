/*
 * Tests that place hand-made components the way a scene holds them, then drive them through the
 * engine's touches, triggers, collisions and clock and check the outcome: which objects are
 * active, which Spine animation runs, and which sounds play. Each test starts the game on its own
 * data folder. StartWithSounds also registers an audio library whose clips are named after their
 * ids. That lets Effect and Loops read back clip names from the audio sources of the "Audio
 * Service" object in scene "01_Init". Most tests take one Engine.Step before acting, so that the
 * placed components have had a frame, and then use Engine.Run to let timed behaviour play out.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The components that scenes place by hand: placed with their fields set, touched, triggered and
/// stepped in the running game.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so each test gets a fresh data folder
    /// and no saved state carries over from another test.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();

    /// <summary>
    /// Starts the game with a one-second clip, named after its id, for each sound.
    /// </summary>
    private void StartWithSounds(params AudioId[] ids)
    {
        // The library object is stored as a resource under the name AudioLibrary. Clip names are
        // the id names, which is what the string checks in the tests compare against.
        GameHost.Start(folder, () =>
        {
            var library = new GameObject("AudioLibrary").AddComponent<AudioLibrary>();
            library.items.AddRange(ids.Select(id => new AudioLibrary.Item { id = id, clip = AudioClip.Create(id.ToString(), 44100, 1, 44100, false) }));
            Engine.AddResource("AudioLibrary", library.gameObject);
        });
    }

    private static AudioSource[] Sources()
    {
        // First throws when the object is missing, so these helpers only work after GameHost.Start
        // has built scene "01_Init".
        return SceneManager.GetSceneByName("01_Init").GetRootGameObjects().First(go => go.name == "Audio Service").GetComponents<AudioSource>();
    }

    private static string Effect()
    {
        // Only the first source is read for one-shot effects; the result is null when it has
        // played none.
        return Sources()[0].lastOneShot?.name;
    }

    private static string[] Loops()
    {
        // A source counts only while it is both looping and playing, so a loop that has been
        // stopped drops out of the list.
        return Sources().Where(source => source.loop && source.isPlaying).Select(source => source.clip.name).ToArray();
    }

    /// <summary>
    /// As a scene holds it: the fields are set before the component wakes.
    /// </summary>
    private static T Place<T>(System.Action<T> setFields, Transform parent = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // Deactivating before AddComponent keeps the component asleep while setFields runs.
        // Parenting happens while the object is still inactive, so the component wakes already
        // under its parent.
        go.SetActive(false);
        go.transform.SetParent(parent);
        var component = go.AddComponent<T>();
        setFields(component);
        go.SetActive(true);
        return component;
    }

    private static SkeletonAnimation Skeleton()
    {
        // A bare skeleton on its own active object; the tests only read its current animation
        // name.
        return new GameObject("Spine").AddComponent<SkeletonAnimation>();
    }

    // ------------------------
    // Decorations
    // ------------------------
    [Fact]
    public void DecorationsAnswerTouchesAndAnimateOnTheirOwn()
    {
        StartWithSounds(AudioId.ClosetDoorOpen, AudioId.TruckDoorOpen, AudioId.TruckDoorClose, AudioId.TruckAlarm, AudioId.CrookLaugh);
        var doors = new DoorDecoration[2];
        // Both doors get the same array as closeOnOpen, and that array includes each door itself.
        // The lambdas capture the array, so the second door's entry is already there by the time
        // either door is touched.
        doors[0] = Place<DoorDecoration>(d => { d.open = new GameObject("Open"); d.closed = new GameObject("Closed"); d.closeOnOpen = doors; });
        doors[1] = Place<DoorDecoration>(d => { d.open = new GameObject("Open"); d.closed = new GameObject("Closed"); d.closeOnOpen = doors; });
        var truckDoor = Place<TruckDoorDecoration>(d => d.spine = Skeleton());
        var vehicle = Place<VehicleIdleTouchDecoration>(v => { v.sounds = new[] { AudioId.TruckAlarm }; v.spineAnimationActiveId = "alarm"; v.spineAnimationIdleId = "idle"; v.spine = Skeleton(); });
        var crook = Place<DecorationCharacterControllerWithAudio>(c =>
        {
            c.skeletonAnimation = Skeleton();
            c.idleAnimationNames.Add("idle");
            c.touchAnimationSoundPairs.Add(new DecorationCharacterControllerWithAudio.AnimationSoundPair { animationId = "laugh", soundId = AudioId.CrookLaugh });
        });
        var tap = Place<WatertapDecoration>(t => t.waterAnimation = Skeleton());
        var periscope = Place<PeriscopeMissionDecoration>(p => { p.yOffset = 2f; p.movementDuration = 1f; p.idleDuration = 5f; });
        var buttons = Place<ButtonsDecoration>(b => { b.idleDurationMax = 0.1f; b.activityDurationMin = b.activityDurationMax = 5f; b.frameDuration = 1f; b.items = new[] { new GameObject("Red"), new GameObject("Green"), new GameObject("Blue") }; });
        Engine.Step();

        // Opening door 1 after door 0 closes door 0 again. The expected flags therefore read door
        // 0 open false, closed true, and door 1 open true, closed false.
        doors[0].OnTouch();
        doors[1].OnTouch();
        Assert.Equal(new[] { false, true, true, false }, new[] { doors[0].open, doors[0].closed, doors[1].open, doors[1].closed }.Select(go => go.activeSelf));
        Assert.Equal("ClosetDoorOpen", Effect());
        crook.OnTouch();
        Assert.Equal("CrookLaugh", Effect());
        truckDoor.OnTouched();
        Assert.Equal("TruckDoorOpen", Effect());
        vehicle.OnTouch();
        // The expected tap animation is worked out before the touch as whichever of "on" and
        // "idle" is not showing now. The check then holds whatever the tap starts with.
        var tapToggled = tap.waterAnimation.AnimationName == "on" ? "idle" : "on";
        tap.OnTouch();
        Engine.Step();
        Assert.Equal(new[] { "roll-up", "alarm", "laugh", tapToggled }, new[] { truckDoor.spine, vehicle.spine, crook.skeletonAnimation, tap.waterAnimation }.Select(s => s.AnimationName));
        Assert.Equal(new[] { "TruckAlarm" }, Loops());
        // The precision argument compares the two values after rounding to one decimal place.
        Assert.Equal(-2f, periscope.transform.localPosition.y, 1);

        Engine.Run(3.1f);
        truckDoor.OnTouched();
        Assert.Equal("TruckDoorClose", Effect());
        Assert.Empty(Loops());
        Assert.Equal(new[] { "idle", "idle" }, new[] { vehicle.spine, crook.skeletonAnimation }.Select(s => s.AnimationName));
        Assert.Equal(0f, periscope.transform.localPosition.y, 1);
        Assert.Single(buttons.items, item => item.activeSelf);

        // Near the end of its loop the periscope sinks back to where it started, no lower.
        Engine.Run(3.7f);
        // The lower bound sits just below -2 to allow for float error at the bottom of the
        // periscope's travel.
        Assert.InRange(periscope.transform.localPosition.y, -2.01f, 0f);
        // A second touch starts the alarm loop again. Object.Destroy takes effect at the end of
        // the frame, so the loop is only checked as gone after a step.
        vehicle.OnTouch();
        Assert.Equal(new[] { "TruckAlarm" }, Loops());
        Object.Destroy(vehicle.gameObject);
        Engine.Step();
        Assert.Empty(Loops());
    }

    // ------------------------
    // Sound players
    // ------------------------
    [Fact]
    public void SoundPlayersPlayTheirSoundsAndLoops()
    {
        StartWithSounds(AudioId.TruckAlarm, AudioId.TruckDriving, AudioId.TruckAccelerate, AudioId.LightOn, AudioId.UIHomeRunningAnimation);
        var clip = AudioClip.Create("clip", 44100, 1, 44100, false);
        // Played once on start, the clip shows up as the first source's last one-shot after the
        // step.
        Place<AudioClipPlayer>(p => { p.clip = clip; p.volume = 1f; p.playOnStart = true; });
        var alarm = Place<AudioIdPlayer>(p => { p.audioId = AudioId.TruckAlarm; p.playOnEnable = true; p.loop = true; });
        var cycle = Place<CycleThroughAudioLoopsController>(c => { c.audioLoops = new[] { AudioId.TruckDriving, AudioId.TruckAccelerate }; c.switchAutomatically = true; });
        Engine.Step();
        Assert.Equal("clip", Effect());
        // Which of the two loops the cycle starts with is not fixed, so the test reads it. Single
        // throws if there is not exactly one loop besides the alarm.
        var first = Loops().Single(name => name != "TruckAlarm");

        // Switched from outside halfway through the first loop, the second plays its full second.
        alarm.gameObject.SetActive(false);
        Engine.Run(0.5f);
        // The switch comes at 0.5 s and the check at 1.1 s. Only 0.6 s of the second loop's one
        // second has passed, so it must still be playing.
        cycle.NextState();
        Engine.Run(0.6f);
        Assert.Equal(new[] { first == "TruckDriving" ? "TruckAccelerate" : "TruckDriving" }, Loops());

        Place<BackgroundAudio>(b => { b.backgroundSounds = new List<AudioId> { AudioId.LightOn }; b.minWaitingTime = 1; b.maxWaitingTime = 2; });
        Engine.Run(1.1f);
        Assert.Equal("LightOn", Effect());
        // The second loop started at 0.5 s, played its one second, and the automatic switch then
        // went back to the first loop, which is still playing at 2.2 s.
        Assert.Equal(new[] { first }, Loops());
        // Placed with nothing to set, the component is told to play explicitly, and its sound is
        // checked 1.6 s later.
        Place<HomeRunningAnimationAudio>(h => { }).Play();
        Engine.Run(1.6f);
        Assert.Equal("UIHomeRunningAnimation", Effect());
    }

    // ------------------------
    // Touch and trigger helpers
    // ------------------------
    [Fact]
    public void TouchAndTriggerHelpersPassTheInputOn()
    {
        StartWithSounds(AudioId.NitroCollected, AudioId.LightOn, AudioId.CrookLaugh);
        // A camera tagged MainCamera and a LeanTouch object are set up for the screen touches at
        // the end of the test.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Lean Touch").AddComponent<Lean.Touch.LeanTouch>();
        var events = new List<string>();
        // The collider is added after Place has woken the trigger component. The listeners record
        // "hit" on collision enter and "left" on trigger exit.
        var wall = Place<Collision2DTrigger>(c => { c.onCollision.AddListener(() => events.Add("hit")); c.onCollisionExit.AddListener(() => events.Add("left")); }).gameObject.AddComponent<BoxCollider2D>();
        // The listener logs the name of the nitro it is handed. The crate carries no Nitro
        // component, so only the second trigger enter adds an entry, "nitro".
        var pickup = Place<NitroTrigger>(n => n.onNitroTriggered.AddListener(nitro => events.Add(nitro.name))).gameObject.AddComponent<BoxCollider2D>();
        var nitroCollider = new GameObject("nitro").AddComponent<BoxCollider2D>();
        nitroCollider.gameObject.AddComponent<Rigidbody2D>();
        nitroCollider.gameObject.AddComponent<Nitro>();
        var crate = new GameObject("crate").AddComponent<BoxCollider2D>();
        var container = new GameObject("Bush");
        // With two touches needed, the container stays visible after the first touch and hides
        // after the second.
        var bush = Place<DeactivateAfterTouch>(d => { d.amountTouchesToDeactivate = 2; d.container = container; });
        // With blockInputWhilePlaying set, a trigger while any effect is playing is ignored. So
        // after the manually played LightOn the last effect stays LightOn, and the horn sounds
        // again only once 1.1 s have outlasted that one-second clip.
        var horn = Place<PlayEffectOnTrigger>(p => { p.effectId = AudioId.NitroCollected; p.blockInputWhilePlaying = true; });
        var laugh = Place<TouchAnimationTrigger>(t =>
        {
            t.skeletonAnimation = Skeleton();
            t.animationSoundPairs = new List<TouchAnimationTrigger.AnimationSoundPair> { new TouchAnimationTrigger.AnimationSoundPair { animationId = "laugh", soundId = AudioId.CrookLaugh } };
        });
        var drag = Place<CardinalDrag>(d => { d.transform.position = new Vector3(-5f, 0f, 0f); d.OnDragInDirection += (handle, direction) => events.Add(handle.name + direction); });
        // The handle is a child at local zero, so it sits at the drag's world position (-5, 0, 0).
        new GameObject("Handle").AddComponent<BoxCollider2D>().transform.SetParent(drag.transform, false);

        Engine.CollisionEnter(wall, crate);
        Engine.TriggerExit(wall, crate);
        Engine.TriggerEnter(pickup, crate);
        Engine.TriggerEnter(pickup, nitroCollider);
        bush.OnTouch();
        Assert.True(container.activeSelf);
        bush.OnTouch();
        Assert.False(container.activeSelf);
        Engine.PointerDown(laugh.gameObject);
        Engine.Step();
        Assert.Equal("laugh", laugh.skeletonAnimation.AnimationName);
        Assert.Equal("CrookLaugh", Effect());
        horn.OnTrigger();
        Assert.Equal("NitroCollected", Effect());
        Singleton.Get<AudioService>().PlayEffect(AudioId.LightOn);
        horn.OnTrigger();
        Assert.Equal("LightOn", Effect());
        Engine.Run(1.1f);
        horn.OnTrigger();
        Assert.Equal("NitroCollected", Effect());

        // The finger moves 200 pixels right and 20 up between the two frames, and the logged
        // direction is right. The entry is the handle's name joined to Vector3.right's text,
        // "Handle(1.00, 0.00, 0.00)".
        Engine.SetTouches(new Touch { position = new Vector2(420, 540), phase = TouchPhase.Began });
        Engine.Step();
        Engine.SetTouches(new Touch { position = new Vector2(620, 560), phase = TouchPhase.Moved });
        Engine.Step();
        Assert.Equal(new[] { "hit", "left", "nitro", "Handle" + Vector3.right }, events);
        // Off Lean Touch's static events, as unloading its scene would do
        drag.gameObject.SetActive(false);
    }

    // ------------------------
    // Timing helpers
    // ------------------------
    [Fact]
    public void TimingHelpersActAfterTheirDelays()
    {
        GameHost.Start(folder);
        var door = new GameObject("Door");
        door.SetActive(false);
        // The door appears at 0.5 s, so it is still off at 0.3 s and on at 0.6 s. The light
        // switches on somewhere between 0.2 and 0.4 s, so it is on by 0.6 s in any case.
        Place<ActivateAfterDelay>(a => { a.delay = 0.5f; a.container = door; });
        var light = new GameObject("Light");
        var switchOn = Place<DelayedSwitchOn>(s => { s.durationMin = 0.2f; s.durationMax = 0.4f; s.target = light; });
        var smoke = Place<TimedAutoDestroy>(t => t.secondsUntilRemove = 1);
        Assert.False(light.activeSelf);

        Engine.Run(0.3f);
        Assert.False(door.activeSelf);
        Engine.Run(0.3f);
        Assert.True(door.activeSelf);
        Assert.True(light.activeSelf);
        // The comparisons with null use UnityEngine.Object's ==, so a destroyed component compares
        // equal to null. The smoke is alive at 0.6 s and gone at 1.1 s, past its one second.
        Assert.True(smoke != null);
        // The check follows right after the assignment, with no step, so disabling the switch must
        // hide its target at once.
        switchOn.enabled = false;
        Assert.False(light.activeSelf);
        Engine.Run(0.5f);
        Assert.True(smoke == null);
    }

    // ------------------------
    // Cartoon FX
    // ------------------------
    [Fact]
    public void CartoonEffectsRotateRestartAndCleanUp()
    {
        GameHost.Start(folder);
        // Turning 90 degrees a second about z, the spinner reads 90 after the one-second run.
        var spinner = Place<CFX_AutoRotate>(r => r.rotation = new Vector3(0f, 0f, 90f));
        // The setter adds a child Sparks particle system. It is expected not to be playing before
        // any frame has run, and to be playing after one second.
        var sparks = Place<CFX_ShurikenThreadFix>(f => new GameObject("Sparks").AddComponent<ParticleSystem>().transform.SetParent(f.transform)).GetComponentInChildren<ParticleSystem>();
        Assert.False(sparks.isPlaying);
        var shuriken = Place<CFX_AutoDestructShuriken>(a => a.gameObject.AddComponent<ParticleSystem>());
        // With OnlyDeactivate set, the stopped system's object is deactivated rather than
        // destroyed. The other auto-destruct object is destroyed.
        var pooled = Place<CFX_AutoDestructShuriken>(a => { a.gameObject.AddComponent<ParticleSystem>(); a.OnlyDeactivate = true; });
        var holder = Place<CFX_AutodestructWhenNoChildren>(h => new GameObject("Child").transform.SetParent(h.transform));

        Engine.Run(1f);
        Assert.Equal(90f, spinner.transform.eulerAngles.z, 1);
        Assert.True(sparks.isPlaying);
        Assert.True(shuriken != null && pooled.gameObject.activeSelf);
        shuriken.GetComponent<ParticleSystem>().Stop();
        pooled.GetComponent<ParticleSystem>().Stop();
        // Once its only child is destroyed, the holder destroys itself within the 0.6 s that
        // follow.
        Object.Destroy(holder.transform.GetChild(0).gameObject);
        Engine.Run(0.6f);
        Assert.True(shuriken == null && holder == null);
        Assert.False(pooled.gameObject.activeSelf);
    }

    // ------------------------
    // Layout helpers
    // ------------------------
    [Fact]
    public void LayoutHelpersShowTheRightObjects()
    {
        GameHost.Start(folder);
        var android = new GameObject("Play Store");
        android.SetActive(false);
        var iOS = new GameObject("App Store");
        // The asserts below expect the Android objects shown and the iOS objects hidden, so the
        // game runs here as on Android.
        Place<AndroidIOSSwitch>(s => { s.androidOnly = new[] { android }; s.iOSOnly = new[] { iOS }; });
        var notch = Place<iPhoneXElement>(e => { });
        var uniforms = Place<UniformAwareView>(u => u.items = new[] { CharacterUniformId.Uniform1, CharacterUniformId.Uniform2 }.Select(id => new UniformAwareView.Item { uniformId = id, content = new GameObject(id.ToString()) }).ToArray());
        // Each connector gets its own pair of freshly placed camera nodes. ConnectTop then links
        // them: the right nodes get an Up connection and the left nodes a Down connection between
        // the two rooms.
        var rooms = Enumerable.Range(0, 2).Select(i => Place<CameraNodeConnector>(c => { c.nodeLeft = Place<CameraNode>(n => { }); c.nodeRight = Place<CameraNode>(n => { }); })).ToArray();
        var wheel = new GameObject("Wheel").AddComponent<WheelJoint2D>();
        // The dust's particle system sits under the wheel. Emission is off while the motor speed
        // is zero and on after the motor is set to -300.
        var dust = Place<CarParticleToggle>(t => t.gameObject.AddComponent<ParticleSystem>(), wheel.transform).GetComponent<ParticleSystem>();
        var hero = Skeleton();
        var trail = Place<CharacterParticleToggle>(t => { t.AnimationName = "run"; t.gameObject.AddComponent<ParticleSystem>(); }, hero.transform).GetComponent<ParticleSystem>();
        var sparkle = Place<ToggleParticleSystem>(t => t.gameObject.AddComponent<ParticleSystem>());
        var bar = Place<SimpleSlider>(s => { s.barHeight = 100; s.mask = new GameObject("Mask"); });

        uniforms.SetUniform(CharacterUniformId.Uniform2);
        rooms[0].ConnectTop(rooms[1]);
        hero.state.SetAnimation(0, "run", true);
        Engine.Step();
        Assert.Equal(new[] { true, false, false }, new[] { android, iOS, notch.gameObject }.Select(go => go.activeSelf));
        Assert.Equal(new[] { false, true }, uniforms.items.Select(item => item.content.activeSelf));
        Assert.Same(rooms[1].nodeRight, rooms[0].nodeRight.connections.Single(c => c.direction == CameraNode.Connection.Direction.Up).node);
        Assert.Same(rooms[0].nodeLeft, rooms[1].nodeLeft.connections.Single(c => c.direction == CameraNode.Connection.Direction.Down).node);
        Assert.True(trail.emission.enabled);
        Assert.False(dust.emission.enabled);
        Assert.False(sparkle.GetComponent<ParticleSystem>().isPlaying);
        sparkle.Toggle();
        Assert.True(sparkle.GetComponent<ParticleSystem>().isPlaying);
        // JointMotor2D is a value, so the whole motor is assigned at once.
        wheel.motor = new JointMotor2D { motorSpeed = -300f };
        Engine.Step();
        Assert.True(dust.emission.enabled);

        // The range set after Start counts, and the bar fills from min: 2 of 1 to 3 is half.
        bar.max = 3;
        bar.min = 1;
        // (2 - 1) / (3 - 1) is 0.5, half of barHeight 100, and the mask is expected 50 below its
        // parent after 0.6 s.
        bar.val = 2;
        Engine.Run(0.6f);
        Assert.Equal(-50f, bar.mask.transform.localPosition.y, 1);
    }

    // ------------------------
    // Scenery strip
    // ------------------------
    [Fact]
    public void SceneryStripMovesAgainWhenRestartedDuringItsStop()
    {
        GameHost.Start(folder);
        var strip = Place<SceneryMover>(m =>
        {
            m.speed = 10;
            m.autostart = true;
            // Three elements, each 10 wide, are made as children of the mover, which moves at
            // speed 10 and starts on its own.
            m.items = Enumerable.Range(0, 3).Select(i => Place<SceneryElement>(e => e.width = 10, m.transform)).ToList();
        });
        Engine.Step();

        // Both kinds of restart are tried, animated and instant. Each is asked for 0.5 s into an
        // animated stop, and after 2.5 s one more frame must still move the elements.
        foreach (var animated in new[] { true, false })
        {
            strip.StopMoving(true);
            Engine.Run(0.5f);
            strip.StartMoving(animated);
            Engine.Run(2.5f);
            var before = strip.items.Select(item => item.transform.localPosition.x).ToArray();
            Engine.Step();
            Assert.NotEqual(before, strip.items.Select(item => item.transform.localPosition.x));
        }
    }

    // ------------------------
    // Spline
    // ------------------------
    [Fact]
    public void SplineGivesItsPointsAndTheGroundMesh()
    {
        GameHost.Start(folder);
        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(5f, 5f, 0f);
        var spline = new GameObject("Spline").AddComponent<BezierSpline>();
        // The spline sits 1 unit right of the ground, so every sampled point lands at x + 1 in the
        // mesh objects' space.
        spline.transform.position = new Vector3(6f, 5f, 0f);
        // Seven points make two cubic segments, 0 to 3 and 3 to 6. Five samples fall at spline x
        // 0, 1.5, 3, 4.5 and 6.
        spline.points = new[] { new Vector3(0, 0), new Vector3(1, 2), new Vector3(2, 2), new Vector3(3, 0), new Vector3(4, -2), new Vector3(5, -2), new Vector3(6, 0) };
        var generators = new List<SplineToMeshGenerator>();
        foreach (var yBase in new[] { 2f, -4f })
        {
            var go = new GameObject("Mesh");
            go.transform.SetParent(ground.transform, false);
            go.AddComponent<MeshFilter>();
            go.AddComponent<EdgeCollider2D>();
            var generator = go.AddComponent<SplineToMeshGenerator>();
            generator.samples = 5;
            generator.yBase = yBase;
            // Only the yBase of 2 is an offset; the -4 is used as a y value as it stands.
            generator.yBaseIsOffset = yBase > 0;
            generator.spline = spline;
            generators.Add(generator);
        }
        var scenery = generators[0].gameObject.AddComponent<SceneryElement>();
        // Generating the first mesh also fills its sub-mesh, which is why generators[1] is never
        // generated directly.
        generators[0].subMeshes = new[] { generators[1] };

        generators[0].GenerateMesh();

        // Halfway along the first segment the cubic Bezier gives 0.125·P0 + 0.375·P1 + 0.375·P2 +
        // 0.125·P3. That is (1.5, 1.5), and shifted by 1 it becomes (2.5, 1.5).
        var expected = new[] { new Vector2(1, 0), new Vector2(2.5f, 1.5f), new Vector2(4, 0), new Vector2(5.5f, -1.5f), new Vector2(7, 0) };
        Assert.Equal(expected, generators[0].GetComponent<EdgeCollider2D>().points.Select(p => new Vector2(System.MathF.Round(p.x, 2), System.MathF.Round(p.y, 2))));
        var mesh = generators[0].GetComponent<MeshFilter>().mesh;
        Assert.Equal(new Vector3(2.5f, -2f, 0f), mesh.vertices[2]);
        // Each strip between neighbouring samples is two triangles, such as 0,1,2 and 2,1,3. Five
        // samples make four strips, which is 24 indices.
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles.Take(6));
        Assert.Equal(24, mesh.triangles.Length);
        // The scenery width is the spline's x span, from 0 to 6.
        Assert.Equal(6f, scenery.width);
        Assert.Equal(-4f, generators[1].mesh.vertices[0].y);
    }
}
