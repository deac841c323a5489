/*
 * Drives the screens of the persistent UI and Home scenes through the GameHost and Engine harness,
 * checking them from the player's side. Most tests call StartAtHome, which can first write a
 * profile into the test's data folder. It then registers hand-built scene content inside the
 * GameHost.Start callback and steps the engine until Home is up. Tests then tap view methods,
 * advance the clock with Engine.Run or Engine.Step, and assert on active flags, the saved profile,
 * PlayerPrefs and Application.openedURLs. Answer solves any parent gate by reading its task text,
 * and PaidStore replaces the store so a purchase can succeed.
 */
using System.Collections.Generic;
using System.Linq;
using DranoZa;
using LitJson;
using Spine.Unity;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens of 02_PersistentUI and 04_Home, used as a player uses them.
/// </summary>
public class ScreensTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder. Every restart
    /// within one test reuses it, which is how saved state carries from one start to the next.
    /// </summary>
    private readonly string folder = GameHost.NewDataFolder();
    /// <summary>
    /// These are set by PersistentUI and HomeScene whenever those scenes load, so after a restart
    /// they point at the new scene's objects.
    /// </summary>
    private UITransitionView transition;
    private SettingsView settings;
    private ParentAreaView parents;
    private RateUsView rateUs;
    private ShopView shop;
    private HomeView home;
    private BannerView banner;
    private GameObject lockedItem;

    // ------------------------
    // The host's part: the scenes' objects
    // ------------------------
    private static T View<T>(string name, System.Action<T> setup) where T : Component
    {
        var go = new GameObject(name);
        // The object stays inactive while the component is added and set up, so Awake and OnEnable
        // run only on activation, after setup has filled in every reference.
        go.SetActive(false);
        var view = go.AddComponent<T>();
        setup(view);
        go.SetActive(true);
        return view;
    }

    /// <summary>
    /// Screens whose content starts inactive pass active: false, so a test can see a screen go from
    /// hidden to shown.
    /// </summary>
    private static GameObject Child(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    private static FadeableCanvasGroup Fadeable(string name, bool active = true)
    {
        var go = Child(name, active);
        // The CanvasGroup goes on first, so it is already on the object when FadeableCanvasGroup
        // is added.
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<FadeableCanvasGroup>();
    }

    private static SimpleToggle Toggle()
    {
        var toggle = Child("Toggle").AddComponent<SimpleToggle>();
        // Tests read which of the two containers is active to see the toggle's state.
        toggle.onContainer = Child("On");
        toggle.offContainer = Child("Off");
        return toggle;
    }

    private static FSGateView Gate()
    {
        var gate = Child("Gate").AddComponent<FSGateView>();
        gate.task = Child("Task").AddComponent<Text>();
        gate.result = Child("Result").AddComponent<Text>();
        // The gate's container starts hidden, and the parents test asserts that a tap shows it and
        // an answer hides it again.
        gate.container = Child("Container", false);
        return gate;
    }

    private static AppIconView Icon(AppId id)
    {
        var icon = Child("Icon").AddComponent<AppIconView>();
        icon.id = id;
        return icon;
    }

    /// <summary>
    /// Builds the 02_PersistentUI scene: a transition overlay and the settings, parents, rate-us
    /// and shop screens, each with its content hidden until opened.
    /// </summary>
    private void PersistentUI()
    {
        transition = View<UITransitionView>("Transition", view =>
        {
            view.content = Child("Content", false);
            view.canvasGroup = view.gameObject.AddComponent<CanvasGroup>();
            view.badge = Child("Badge");
            view.badge.AddComponent<CanvasGroup>();
            view.spineAnimation = Child("Spine").AddComponent<SkeletonGraphic>();
        });
        settings = View<SettingsView>("Settings", view =>
        {
            view.content = Child("Content", false);
            view.musicToggle = Toggle();
            view.soundToggle = Toggle();
        });
        parents = View<ParentAreaView>("Parents", view =>
        {
            view.content = Child("Content", false);
            view.parentGate = Gate();
            view.appIcons.Add(Icon(AppId.LittleFireStation));
            // The More Apps page gets the very same gate object as the parents' area, so answering
            // moreApps.parentGate answers that shared gate.
            view.moreAppsScreen = View<MoreAppsView>("More Apps", more => more.parentGate = view.parentGate);
            view.treamScreen = View<TeamPageView>("Team", team => { });
        });
        rateUs = View<RateUsView>("Rate Us", view =>
        {
            // The rate-us screen and its three popups use fadeable groups, and the tests check
            // each popup's gameObject for being shown.
            view.content = Fadeable("Content", false);
            view.likeUsPopup = Fadeable("Like", false);
            view.rateUsPopup = Fadeable("Rate", false);
            view.supportPopup = Fadeable("Support", false);
            view.parentGate = Gate();
        });
        shop = View<ShopView>("Shop", view =>
        {
            view.content = Child("Content", false);
            view.restoreButton = Child("Restore");
            view.error = Child("Error");
            view.parentGate = Gate();
            // A single package, "valueRooms02", is the id the banner and paid-purchase tests put
            // into or expect in boughtPackages.
            var package = Child("Package").AddComponent<IAPPackageView>();
            package.id = "valueRooms02";
            package.priceText = Child("Price").AddComponent<Text>();
            package.buyContainer = Child("Buy");
            package.boughtContainer = Child("Bought");
            view.packageViews = new[] { package };
        });
    }

    private void HomeScene()
    {
        // lockedItem starts active, so the first-visit test can see Home switch it off and a later
        // start leave it on.
        lockedItem = Child("Locked Item");
        home = View<HomeView>("Home", view =>
        {
            view.content = Fadeable("Content");
            view.tutorialLockedItems = new[] { lockedItem };
        });
        banner = View<BannerView>("Banners", view =>
        {
            view.parentGate = Gate();
            // Index 0 is the shop banner, the only one with checkForIAP, and index 1 is the apps
            // banner; both start hidden until the banner logic shows one.
            view.banner = new[] { Child("Shop Banner", false).AddComponent<Banner>(), Child("Apps Banner", false).AddComponent<Banner>() };
            view.banner[0].checkForIAP = true;
        });
    }

    /// <summary>
    /// Starts as the player does, through the intro, until Home is up.
    /// </summary>
    private void StartAtHome(System.Action<UserState> profile = null, System.Action beforeStart = null)
    {
        // The profile is saved before start so the game loads it. Without one, the folder keeps
        // whatever an earlier start in the same test saved.
        if (profile != null)
        {
            var state = new UserState();
            profile(state);
            GameHost.SaveProfile(folder, JsonMapper.ToJson(state));
        }
        GameHost.Start(folder, () =>
        {
            // beforeStart runs first, so a replaced store opener is in place before any scene
            // content is created.
            beforeStart?.Invoke();
            Engine.SetSceneContent("02_PersistentUI", PersistentUI);
            Engine.SetSceneContent("03_FoxIntro", () => new GameObject("Intro").AddComponent<FoxIntroView>().dummyText = Child("Skip"));
            Engine.SetSceneContent("04_Home", HomeScene);
        });
        // Five engine steps take the game from start through the intro scene to Home, and the
        // tests rely on Home's fields being set afterwards.
        Engine.Step(5);
    }

    /// <summary>
    /// Taps the sum the gate shows, plus an error, and waits for the check.
    /// </summary>
    private static void Answer(FSGateView gate, int error = 0)
    {
        // The task reads as two numbers around an operator, so terms[0] and terms[2] are the
        // operands. For "3 + 4" it taps 7, and with error: 1 it taps 8. The 0.6 s run lets the
        // gate finish its check.
        var terms = gate.task.text.Split(' ');
        gate.OnNumberClick((int.Parse(terms[0]) + int.Parse(terms[2]) + error).ToString());
        Engine.Run(0.6f);
    }

    private static bool Loaded(string scene)
    {
        return SceneManager.GetSceneByName(scene).isLoaded;
    }

    /// <summary>
    /// Each read parses the profile last written by the game, so it reflects saves made since the
    /// previous read.
    /// </summary>
    private static UserState Saved => JsonMapper.ToObject<UserState>(GameHost.SavedProfile);

    // ------------------------
    // Transition
    // ------------------------
    [Fact]
    public void TransitionRunsAndClearsTheContinueActionWhenShownAndWhenHidden()
    {
        StartAtHome();
        var uiState = GameHost.Get<UIState>();
        var dispatcher = GameHost.Get<IEventDispatcher>();
        int runs = 0;

        uiState.continueAction = () => runs++;
        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
        // At 0.3 s the action has not run yet. By 0.6 s it has run once and been cleared, and the
        // transition content is showing.
        Engine.Run(0.3f);
        Assert.Equal(0, runs);
        Engine.Run(0.3f);
        Assert.Equal(1, runs);
        Assert.Null(uiState.continueAction);
        Assert.True(transition.content.activeSelf);

        uiState.continueAction = () => runs++;
        dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);
        // On hide the action runs again, bringing the count to 2, and the content is inactive
        // after 1.1 s.
        Engine.Run(1.1f);
        Assert.Equal(2, runs);
        Assert.False(transition.content.activeSelf);
    }

    // ------------------------
    // Home
    // ------------------------
    [Fact]
    public void StartGoesToTheTutorialStationUntilItIsDoneAndThenToTheStation()
    {
        StartAtHome();
        home.OnStart();
        Engine.Run(0.7f);
        Assert.True(Loaded("TutorialStation"));
        Assert.False(Loaded("04_Home"));

        // The second start reuses the folder with the "tuts0f" marker added, which sends Start to
        // the Station scene instead of the tutorial.
        StartAtHome(state => state.progressMarker.Add("tuts0f"));
        home.OnStart();
        Engine.Run(0.7f);
        Assert.True(Loaded("Station"));
        Assert.False(Loaded("TutorialStation"));
    }

    [Fact]
    public void FirstHomeVisitIsRecordedAndUnlocksTheItemsForTheNext()
    {
        StartAtHome();
        Assert.False(lockedItem.activeSelf);
        // The first visit leaves the tutorial items locked but saves "prhmvst". The second start
        // loads that marker, and the item shows.
        Assert.Contains("prhmvst", Saved.progressMarker);

        StartAtHome();
        Assert.True(lockedItem.activeSelf);
    }

    [Fact]
    public void RewardsButtonOpensTheCollectionsAndTheBackKeyLeaves()
    {
        StartAtHome();
        int opened = 0;
        GameHost.Get<IEventDispatcher>().AddListener(EventId.OPEN_COLLECTION_POPUP, () => opened++);

        home.OnRewards();
        Assert.Equal(1, opened);

        // Escape on Home leads to a quit request once two more steps have passed.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(2);
        Assert.True(Application.quitRequested);
    }

    // ------------------------
    // Settings
    // ------------------------
    [Fact]
    public void SettingsSwitchTheMusicOffSaveItAndCloseToHome()
    {
        StartAtHome();
        home.OnSettings();
        Engine.Run(0.6f);
        Assert.False(home.content.gameObject.activeSelf);
        Assert.True(settings.content.activeSelf);
        Assert.True(settings.musicToggle.onContainer.activeSelf);

        // The toggle saves at once: the profile read right after the click already has music off
        // and sound still on.
        settings.musicToggle.OnClick();
        Assert.True(settings.musicToggle.offContainer.activeSelf);
        Assert.False(AudioService.instance.musicActive);
        Assert.False(Saved.musicActive);
        Assert.True(Saved.sfxActive);

        settings.Close();
        Engine.Run(0.6f);
        Assert.False(settings.content.activeSelf);
        Assert.True(home.content.gameObject.activeSelf);
        // A fresh start from the same folder applies the saved music setting again.
        GameHost.Start(folder);
        Assert.False(AudioService.instance.musicActive);
    }

    // ------------------------
    // Parents' area
    // ------------------------
    [Fact]
    public void ParentsAreaOpensALinkOnlyForTheRightSumAndLogsTheClick()
    {
        var log = new List<string>();
        Application.LogCallback record = (message, stack, type) => log.Add(message);
        StartAtHome();
        // The log handler is added only after start, so it records just the messages of the gate
        // flow and is removed once the answer is checked.
        Application.logMessageReceived += record;
        home.OnParentArea();
        Engine.Run(0.8f);
        Assert.True(parents.content.activeSelf);

        parents.appIcons[0].OnTouch();
        Assert.True(parents.parentGate.container.activeSelf);
        // A wrong sum closes the gate and opens no link. The right sum opens the icon's store URL
        // and logs a cross-linking click.
        Answer(parents.parentGate, error: 1);
        Assert.False(parents.parentGate.container.activeSelf);
        Assert.Empty(Application.openedURLs);

        parents.appIcons[0].OnTouch();
        Answer(parents.parentGate);
        Application.logMessageReceived -= record;
        Assert.Equal(new[] { AppId.LittleFireStation.AppStoreURL() }, Application.openedURLs);
        Assert.Contains(log, message => message.StartsWith("[Answers] ClickedCrossLinking"));

        parents.Close();
        Engine.Run(1.3f);
        Assert.False(parents.content.activeSelf);
        Assert.True(home.content.gameObject.activeSelf);
    }

    [Fact]
    public void ParentsAreaSlidesItsPagesInAndOutAndOpensTheRating()
    {
        StartAtHome();
        home.OnParentArea();
        Engine.Run(0.8f);
        var moreApps = parents.moreAppsScreen;

        parents.OnMoreApps();
        Engine.Run(0.5f);
        Assert.True(moreApps.gameObject.activeSelf);
        // The page has slid in once its x position reaches 0; Escape then closes the page on top.
        Assert.Equal(0f, moreApps.transform.position.x, 3);
        moreApps.OnAppsOverview();
        Answer(moreApps.parentGate);
        Assert.Equal(new[] { AppId.None.AppStoreURL() }, Application.openedURLs);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(0.6f);
        Assert.False(moreApps.gameObject.activeSelf);

        parents.OnTeam();
        Engine.Run(0.5f);
        Assert.True(parents.treamScreen.gameObject.activeSelf);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(0.6f);
        Assert.False(parents.treamScreen.gameObject.activeSelf);

        // The rating prompt opens its like popup over the parents' area, which stays open.
        parents.ShowRateUs();
        Engine.Run(1.1f);
        Assert.True(rateUs.likeUsPopup.gameObject.activeSelf);
        Assert.True(parents.content.activeSelf);
    }

    [Fact]
    public void PromoButtonGateComesFromTheGateCanvasPrefab()
    {
        // The gate prefab is registered as the "GateCanvas" resource before start. Its children
        // are added as Headline, Task, Result, so child indices 0 to 2 match that order.
        GameHost.Start(folder, () =>
        {
            var prefab = new GameObject("GateCanvas");
            var gate = prefab.AddComponent<FSGate>();
            foreach (var name in new[] { "Headline", "Task", "Result" })
            {
                Child(name).transform.SetParent(prefab.transform, false);
            }
            gate.headline = prefab.transform.GetChild(0).gameObject.AddComponent<Text>();
            gate.task = prefab.transform.GetChild(1).gameObject.AddComponent<Text>();
            gate.result = prefab.transform.GetChild(2).gameObject.AddComponent<Text>();
            Engine.AddResource("GateCanvas", prefab);
        });
        var button = View<FSPromoButton>("Promo", view =>
        {
            view.moreApps = Child("More Apps").AddComponent<Text>();
            view.forceShowingGate = true;
        });

        button.OpenStore();
        Engine.Step(1);
        // OpenStore creates the gate as a root clone in the first scene, named with the "(Clone)"
        // suffix.
        var opened = SceneManager.GetSceneAt(0).GetRootGameObjects().Single(go => go.name == "GateCanvas(Clone)").GetComponent<FSGate>();
        Assert.Equal("Answer to continue", opened.headline.text);
        Assert.Empty(Application.openedURLs);
        var terms = opened.task.text.Split(' ');
        opened.OnNumberClick((int.Parse(terms[0]) + int.Parse(terms[2])).ToString());
        Engine.Run(0.6f);

        Assert.Equal(new[] { "market://search?q=pub%3AExample%20Studio" }, Application.openedURLs);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that the gate removed itself after a right answer.
        Assert.True(opened == null);
    }

    // ------------------------
    // Rate us
    // ------------------------
    [Fact]
    public void FifthStartAsksForARatingOnHomeAndRatingPassesTheGate()
    {
        // A saved count of 4 makes this start the fifth, which shows the like popup on Home after
        // 1.1 s.
        StartAtHome(state => state.gameStarts = 4);
        Engine.Run(1.1f);
        Assert.True(rateUs.likeUsPopup.gameObject.activeSelf);

        rateUs.OnLikeYes();
        Engine.Run(1.1f);
        Assert.False(rateUs.likeUsPopup.gameObject.activeSelf);
        Assert.True(rateUs.rateUsPopup.gameObject.activeSelf);

        // Saying yes to rating goes through the gate, opens the store page for this app's
        // identifier and hides the rate-us content.
        rateUs.OnRateYes();
        Answer(rateUs.parentGate);
        Engine.Run(1.1f);
        Assert.Equal(new[] { "market://details?id=" + Application.identifier }, Application.openedURLs);
        Assert.False(rateUs.content.gameObject.activeSelf);
    }

    // ------------------------
    // Banners
    // ------------------------
    [Fact]
    public void BannerShowsOnTheFifthStartAndItsCloseMovesOnToTheNext()
    {
        StartAtHome(state => state.gameStarts = 4);
        Assert.True(banner.banner[0].gameObject.activeSelf);

        // Closing saves the banner state in PlayerPrefs under "BANNER", with the next index 1 and
        // showBanner off.
        banner.Close();
        Engine.Run(0.8f);
        Assert.False(banner.banner[0].gameObject.activeSelf);
        var saved = JsonMapper.ToObject<BannerModel>(PlayerPrefs.GetString("BANNER"));
        Assert.Equal(1, saved.bannerIndex);
        Assert.False(saved.showBanner);
    }

    [Fact]
    public void BannerWaitsForItsStartAndSkipsTheShopWhenAllIsBought()
    {
        // No banner shows at first, nor on the next start with nine starts and the only package
        // bought. The saved index is then 1, past the shop banner.
        StartAtHome();
        Assert.DoesNotContain(banner.banner, each => each.gameObject.activeSelf);

        StartAtHome(state =>
        {
            state.gameStarts = 9;
            state.purchases.boughtPackages.Add("valueRooms02");
        });
        Assert.DoesNotContain(banner.banner, each => each.gameObject.activeSelf);
        Assert.Equal(1, JsonMapper.ToObject<BannerModel>(PlayerPrefs.GetString("BANNER")).bannerIndex);
    }

    // ------------------------
    // Shop
    // ------------------------
    [Fact]
    public void UnpaidBuyFailsAndGivesTheInputBack()
    {
        StartAtHome();
        // The shop marks a popup active while it is open and clears it on close.
        home.OnOpenIAP();
        Engine.Run(0.8f);
        Assert.True(shop.content.activeSelf);
        Assert.True(GameHost.Get<UIState>().popupActive);

        // With the default store the purchase fails: the error shows and nothing is added to the
        // bought packages.
        shop.packageViews[0].OnTouch();
        Answer(shop.parentGate);
        Assert.True(shop.error.activeSelf);
        Assert.Empty(GameHost.Get<UserState>().purchases.boughtPackages);

        shop.Close();
        Engine.Run(1.3f);
        Assert.False(shop.content.activeSelf);
        Assert.False(GameHost.Get<UIState>().popupActive);
        Assert.True(home.content.gameObject.activeSelf);
    }

    [Fact]
    public void PaidBuyAddsThePackageAndGoesToTheStation()
    {
        // PaidStore replaces the store opener before start, so the purchase goes through.
        StartAtHome(beforeStart: () => UnityPurchasing.openStore = (listener, productIds) => new PaidStore(listener, productIds));
        home.OnOpenIAP();
        Engine.Run(0.8f);

        shop.packageViews[0].OnTouch();
        Answer(shop.parentGate);
        // The purchase saves the package and the "policeCarJeep" unlock, and after 0.6 s the
        // Station scene replaces Home.
        Assert.Contains("valueRooms02", Saved.purchases.boughtPackages);
        Assert.Contains("policeCarJeep", Saved.purchases.unlockedIds);

        Engine.Run(0.6f);
        Assert.True(Loaded("Station"));
        Assert.False(Loaded("04_Home"));
    }

    // ------------------------
    // Language and reset
    // ------------------------
    [Fact]
    public void TextsFollowTheLanguage()
    {
        GameHost.Start(folder);
        var helper = View<TextIDHelper>("Label", view =>
        {
            view.gameObject.AddComponent<Text>();
            // The label's text comes from the "ui.moreapps" id, and a CHANGE_LANGUAGE dispatch
            // rewrites it at once.
            view.textID = "ui.moreapps";
        });
        var text = helper.GetComponent<Text>();
        Assert.Equal("More Apps", text.text);

        GameHost.Get<IEventDispatcher>().Dispatch(EventId.CHANGE_LANGUAGE, "de");
        Assert.Equal("Weitere Apps", text.text);
    }

    [Fact]
    public void ResetAndTheDebugClearWipeTheSavedProfile()
    {
        GameHost.SaveProfile(folder, JsonMapper.ToJson(new UserState { gameStarts = 6 }));
        GameHost.Start(folder);
        // RESET_USER requests a quit, and the next start counts as the first, with gameStarts at
        // 1.
        GameHost.Get<IEventDispatcher>().Dispatch(EventId.RESET_USER);
        Assert.True(Application.quitRequested);
        GameHost.Start(folder);
        Assert.Equal(1, GameHost.Get<UserState>().gameStarts);

        GameHost.Start(folder);
        // Clearing PlayerPrefs from the debug view and quitting also leaves the next start with a
        // count of 1.
        new GameObject("Debug").AddComponent<DebugView>().ClearPlayerPrefs();
        Engine.Quit();
        GameHost.Start(folder);
        Assert.Equal(1, GameHost.Get<UserState>().gameStarts);
    }
}

/// <summary>
/// A store that takes every purchase: the tests' own, for the paid path.
/// </summary>
public class PaidStore : IStoreController
{
    /// <summary>
    /// The listener is kept so each purchase can be reported back to the game's store listener.
    /// </summary>
    private readonly IStoreListener listener;

    public PaidStore(IStoreListener listener, List<string> productIds)
    {
        this.listener = listener;
        // Each requested id becomes a product with "0.99" metadata.
        products = new ProductCollection(productIds.Select(id => new Product(new ProductDefinition(id), new ProductMetadata("0.99"), false)).ToArray());
    }

    public ProductCollection products { get; }

    public void InitiatePurchase(string productId)
    {
        // The purchase is reported synchronously, so it completes inside this call, with the
        // product looked up by its id.
        listener.ProcessPurchase(new PurchaseEventArgs(products.WithID(productId)));
    }
}
