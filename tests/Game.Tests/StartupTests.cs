/*
 * Runs the start-up of scene 01_Init through GameHost and checks what the running game holds
 * afterwards: configuration, saved profile, language, purchases, back key, audio and the first
 * scenes. Every test works on its own data folder; a test that needs existing data writes a
 * profile there with GameHost.SaveProfile before calling GameHost.Start. The optional callback
 * given to Start runs before start-up, so it can set the system language or register resources and
 * scene content. Results are read through GameHost.Get for bound objects and GameHost.SavedProfile
 * for the persisted JSON, while Engine steps frames and simulates key presses.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start-up chain of scene 01_Init, run as the player runs it.
/// </summary>
public class StartupTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test starts from its own empty
    /// folder and no profile carries over between tests.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();

    private static AudioSource[] AudioSources()
    {
        // Looks up the root object named "Audio Service" in 01_Init and returns all of its
        // AudioSource components; First throws if no root object has that name.
        return SceneManager.GetSceneByName("01_Init").GetRootGameObjects().First(go => go.name == "Audio Service").GetComponents<AudioSource>();
    }

    /// <summary>
    /// Serializes a default UserState after the caller changes it, so a test can seed a profile
    /// with one field set, e.g. Profile(s =&gt; s.gameStarts = 3).
    /// </summary>
    private static string Profile(System.Action<UserState> change)
    {
        var state = new UserState();
        change(state);
        return JsonMapper.ToJson(state);
    }

    // ------------------------
    // Configuration
    // ------------------------
    [Fact]
    public void StartLoadsTheConfiguration()
    {
        GameHost.Start(folder);

        var configuration = GameHost.Get<Configuration>();
        // The configuration must define both the reception and op rooms, four draw probabilities
        // and a 180 second hidden-object timeout.
        Assert.Contains("reception", configuration.hiddenObject.rooms.Keys);
        Assert.Contains("op", configuration.hiddenObject.rooms.Keys);
        Assert.Equal(4, configuration.hiddenObject.drawProbabilities.Count);
        Assert.Equal(180f, configuration.hiddenObject.timeoutMax);
        Assert.Equal(MissionVehicleId.Truck, configuration.mission.idMissionSceneMap["ambulance_default"].vehicle);
        Assert.Contains(configuration.purchases.packages, package => package.id == "valueRooms02");
        // Each hidden-object item must appear in the collection of the room its roomId names.
        foreach (var item in configuration.hiddenObject.items.Values)
        {
            Assert.Contains(item.id, configuration.hiddenObject.collections[item.roomId]);
        }
    }

    // ------------------------
    // Profile
    // ------------------------
    [Fact]
    public void FirstStartCreatesTheProfileAndTheNextFindsIt()
    {
        GameHost.Start(folder);
        // On the first start in an empty folder, the profile is already saved with gameStarts 1.
        Assert.Equal(1, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).gameStarts);

        // A second start in the same folder reads that profile, counts to 2, and saves again; the
        // count is checked both in memory and on disk.
        GameHost.Start(folder);
        Assert.Equal(2, GameHost.Get<UserState>().gameStarts);
        Assert.Equal(2, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).gameStarts);
    }

    [Fact]
    public void CorruptProfileIsReplacedByANewUser()
    {
        // The JSON ends right after "language": and cannot be parsed, so the start must discard
        // the stored 7 and begin a new user at 1.
        GameHost.SaveProfile(folder, "{\"gameStarts\": 7, \"language\": ");

        GameHost.Start(folder);

        Assert.Equal(1, GameHost.Get<UserState>().gameStarts);
        Assert.Equal(1, JsonMapper.ToObject<UserState>(GameHost.SavedProfile).gameStarts);
    }

    [Fact]
    public void FifthStartAsksForARating()
    {
        // Seeded with 3, this start makes 4, where no rating is asked and appVersionReviewed stays
        // null; the next start makes 5 and records Application.version.
        GameHost.SaveProfile(folder, Profile(state => state.gameStarts = 3));
        GameHost.Start(folder);
        Assert.Null(ReviewState.appVersionReviewed);

        GameHost.Start(folder);
        Assert.Equal(5, GameHost.Get<UserState>().gameStarts);
        Assert.Equal(Application.version, ReviewState.appVersionReviewed);
    }

    [Fact]
    public void SavedProfileKeepsItsValuesAndLeavesTheConstantsOut()
    {
        GameHost.Start(folder);
        var userState = GameHost.Get<UserState>();
        userState.AddLoot(LootTypeId.Dollars);
        userState.AddItemToCollection("op_mask", "op");
        // Dispatching SAVE_USER_STATE writes the profile; the saved text must not contain the
        // STORAGE_ID and FORMAT_VERSION keys, and a restart must read back one dollar and the
        // collected mask.
        GameHost.Get<IEventDispatcher>().Dispatch(EventId.SAVE_USER_STATE);

        Assert.DoesNotContain("STORAGE_ID", GameHost.SavedProfile);
        Assert.DoesNotContain("FORMAT_VERSION", GameHost.SavedProfile);
        GameHost.Start(folder);
        Assert.Equal(1, GameHost.Get<UserState>().dollars);
        // The test expects the op collection to be the first entry of the restored list.
        Assert.Equal(new List<string> { "op_mask" }, GameHost.Get<UserState>().collections[0].collectedItems);
    }

    // ------------------------
    // Language
    // ------------------------
    [Fact]
    public void SystemLanguageIsAppliedWithItsTexts()
    {
        // The callback runs before start-up, so the game sees German: it selects "de", the German
        // text, Uniform2, and saves "de" in the profile.
        GameHost.Start(folder, () => Application.systemLanguage = SystemLanguage.German);

        Assert.Equal("de", Language.GetCurrent());
        Assert.Equal("Weitere Apps", Language.GetText("ui.moreapps"));
        Assert.Equal(CharacterUniformId.Uniform2, GameHost.Get<Localization>().uniformId);
        Assert.Equal("de", JsonMapper.ToObject<UserState>(GameHost.SavedProfile).language);
    }

    [Fact]
    public void UnsupportedSystemLanguageFallsBackToEnglish()
    {
        // The test expects a system language without its own texts to end up as "en" with English
        // texts.
        GameHost.Start(folder, () => Application.systemLanguage = SystemLanguage.Polish);

        Assert.Equal("en", GameHost.Get<UserState>().language);
        Assert.Equal("More Apps", Language.GetText("ui.moreapps"));
    }

    [Fact]
    public void SavedLanguageWinsAndAMissingTextFallsBackToEnglish()
    {
        // The saved "ja" wins over the German system language; "ui.moreapps" must come back in
        // English, while the region and uniform still follow from "ja" (Asia, Uniform3).
        GameHost.SaveProfile(folder, Profile(state => state.language = "ja"));

        GameHost.Start(folder, () => Application.systemLanguage = SystemLanguage.German);

        Assert.Equal("ja", Language.GetCurrent());
        Assert.Equal("More Apps", Language.GetText("ui.moreapps"));
        Assert.Equal(LocalizationRegionId.Asia, GameHost.Get<Localization>().regionId);
        Assert.Equal(CharacterUniformId.Uniform3, GameHost.Get<UserState>().uniform);
    }

    // ------------------------
    // Purchases
    // ------------------------
    [Fact]
    public void OwnedPackagesAreUnlockedAgain()
    {
        // The profile lists valueRooms02 as bought but unlocks nothing; the start must derive the
        // unlocks again, save policeCarJeep, and put the Jeep and the NYC scenery into the mission
        // lists.
        GameHost.SaveProfile(folder, Profile(state => state.purchases.boughtPackages.Add("valueRooms02")));

        GameHost.Start(folder);

        Assert.Contains("policeCarJeep", JsonMapper.ToObject<UserState>(GameHost.SavedProfile).purchases.unlockedIds);
        var mission = GameHost.Get<Configuration>().mission;
        Assert.Contains(PoliceCarId.Jeep, mission.availablePoliceCars);
        Assert.Contains(SceneryId.NYC, mission.availableSceneries);
    }

    [Fact]
    public void WithoutPurchasesOnlyTheFreeContentIsAvailable()
    {
        GameHost.Start(folder);

        var mission = GameHost.Get<Configuration>().mission;
        Assert.DoesNotContain(PoliceCarId.Jeep, mission.availablePoliceCars);
        Assert.DoesNotContain(SceneryId.NYC, mission.availableSceneries);
    }

    // ------------------------
    // Back button
    // ------------------------
    [Fact]
    public void BackKeyRunsTheLastBackAction()
    {
        GameHost.Start(folder);
        var pressed = new List<string>();
        var uiState = GameHost.Get<UIState>();
        // Two back actions are registered; Escape must run only the one added last.
        uiState.AddBackButtonAction("first", () => pressed.Add("first"));
        uiState.AddBackButtonAction("second", () => pressed.Add("second"));

        Engine.PressKey(KeyCode.Escape);
        Engine.Step(2);

        Assert.Equal(new List<string> { "second" }, pressed);
    }

    [Fact]
    public void PopupChangesAreDispatched()
    {
        GameHost.Start(folder);
        int changes = 0;
        // A single AddActivePopup must send exactly one UI_POPUP_STATUS_CHANGED event.
        GameHost.Get<IEventDispatcher>().AddListener(EventId.UI_POPUP_STATUS_CHANGED, () => changes++);

        GameHost.Get<UIState>().AddActivePopup();

        Assert.Equal(1, changes);
    }

    // ------------------------
    // Sound
    // ------------------------
    [Fact]
    public void MusicLoopsAndEffectsPlayFromTheAudioLibrary()
    {
        // 44100 * 3 samples at 44100 Hz on one channel make a 3 second clip, which GetDuration
        // must report as 3f; the other clips last 1 second.
        var music = AudioClip.Create("main", 44100 * 3, 1, 44100, false);
        var alarm = AudioClip.Create("alarm", 44100, 1, 44100, false);
        var callEnglish = AudioClip.Create("call-en", 44100, 1, 44100, false);
        var callGerman = AudioClip.Create("call-de", 44100, 1, 44100, false);
        // Registers an AudioLibrary prefab under the resource path "AudioLibrary" before start-up;
        // the two PoliceRadioCall entries differ only in their localization.
        GameHost.Start(folder, () =>
        {
            var prefab = new GameObject("AudioLibrary");
            var library = prefab.AddComponent<AudioLibrary>();
            library.items.Add(new AudioLibrary.Item { id = AudioId.BackgroundMusicMain, clip = music });
            library.items.Add(new AudioLibrary.Item { id = AudioId.TruckAlarm, clip = alarm });
            library.items.Add(new AudioLibrary.Item { id = AudioId.PoliceRadioCall, clip = callEnglish, localization = AudioLocalizationId.English });
            library.items.Add(new AudioLibrary.Item { id = AudioId.PoliceRadioCall, clip = callGerman, localization = AudioLocalizationId.German });
            Engine.AddResource("AudioLibrary", prefab);
        });
        var audioService = GameHost.Get<AudioService>();
        // The static AudioService.instance must be the same object the host binds.
        Assert.Same(AudioService.instance, audioService);

        audioService.PlayMusic(AudioId.BackgroundMusicMain);
        audioService.PlayLoop(AudioId.TruckAlarm);

        Assert.Equal(3f, audioService.GetDuration(AudioId.BackgroundMusicMain, AudioLocalizationId.None));
        var sources = AudioSources();
        Assert.Contains(sources, source => source.clip == music && source.isPlaying);
        Assert.Contains(sources, source => source.clip == alarm && source.loop && source.isPlaying);

        // Asking for German must pick call-de out of the two radio calls, seen through the
        // source's lastOneShot.
        audioService.PlayLocalizedEffect(AudioId.PoliceRadioCall, AudioLocalizationId.German);
        Assert.Contains(sources, source => source.lastOneShot == callGerman);

        audioService.StopAllLoops();
        // The sources are fetched again so the check reads their state after StopAllLoops.
        Assert.DoesNotContain(AudioSources(), source => source.clip == alarm && source.isPlaying);
    }

    [Fact]
    public void SavedSoundSwitchesStick()
    {
        // Only effects are switched off in the profile; the start must apply that to effectsActive
        // and leave music on.
        GameHost.SaveProfile(folder, Profile(state => state.sfxActive = false));

        GameHost.Start(folder);

        Assert.False(AudioService.instance.effectsActive);
        Assert.True(AudioService.instance.musicActive);
    }

    // ------------------------
    // Scenes
    // ------------------------
    [Fact]
    public void LaunchLoadsTheIntroAndThePersistentUI()
    {
        GameHost.Start(folder);

        Assert.True(SceneManager.GetSceneByName("03_FoxIntro").isLoaded);
        Assert.True(SceneManager.GetSceneByName("02_PersistentUI").isLoaded);
        // After launch, 01_Init must no longer hold a root object named "Boot Camera".
        Assert.DoesNotContain(SceneManager.GetSceneByName("01_Init").GetRootGameObjects(), go => go.name == "Boot Camera");
    }

    [Fact]
    public void IntroLoadsHomeAndThenUnloadsItself()
    {
        FoxIntroView intro = null;
        GameHost.Start(folder, () => Engine.SetSceneContent("03_FoxIntro", () =>
        {
            intro = new GameObject("Intro").AddComponent<FoxIntroView>();
            intro.dummyText = new GameObject("Skip Text");
        }));
        // The mediator must have been attached to the view during start-up.
        Assert.True(intro.GetComponent<FoxIntroMediator>() != null);

        // Within five frames the intro must load 04_Home and unload itself.
        Engine.Step(5);

        Assert.True(SceneManager.GetSceneByName("04_Home").isLoaded);
        Assert.False(SceneManager.GetSceneByName("03_FoxIntro").isLoaded);
    }
}
