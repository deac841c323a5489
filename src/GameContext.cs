/*
 * MapBindings only registers things and creates nothing visible. Models and services are
 * singletons shared by every injection. Each view type is paired with the mediator made for it.
 * INIT is bound to BindCommands for a single run. Launch then dispatches the two events whose
 * order the rest of startup depends on.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// Maps the models, services, views and the first command, then fires INIT (which binds the other
/// commands) and START (which runs the startup chain).
/// </summary>
public class GameContext : Context
{
    /// <summary>
    /// The view passed in is the scene's GameContextView, which calls Start on the new context as
    /// soon as it is made.
    /// </summary>
    public GameContext(MonoBehaviour view) : base(view)
    {
    }

    protected override void MapBindings()
    {
        // Models
        injectionBinder.Bind<UserState>().ToSingleton();
        // ToSingleton makes every injection of a type receive the same object, so all mediators
        // and commands share one UserState, Mission, UIState and so on.
        injectionBinder.Bind<Configuration>().ToSingleton();
        injectionBinder.Bind<Mission>().ToSingleton();
        injectionBinder.Bind<UIState>().ToSingleton();
        injectionBinder.Bind<House>().ToSingleton();
        injectionBinder.Bind<Localization>().ToSingleton();
        injectionBinder.Bind<HiddenObjects>().ToSingleton();
        injectionBinder.Bind<Purchase>().ToSingleton();

        // Services
        injectionBinder.Bind<ConfigService>().ToSingleton();
        // BackButtonService builds its own GameObject in its constructor, and the singleton
        // binding keeps that to one object.
        injectionBinder.Bind<StorageService>().ToSingleton();
        injectionBinder.Bind<PurchaseService>().ToSingleton();
        injectionBinder.Bind<BackButtonService>().ToSingleton();

        // Injection, Singleton.Get and AudioService.instance reach the same object; it is set up
        // before START so the saved sound switches that InitUserCommand applies stick.
        var audioService = Singleton.Get<AudioService>();
        audioService.Setup();
        // ToValue binds this existing object, so the binder never constructs a second
        // AudioService.
        injectionBinder.Bind<AudioService>().ToValue(audioService);

        // UIState raises this with no null check, so it is subscribed before any popup opens.
        injectionBinder.GetInstance<UIState>().onPopupStatusChanged += () => dispatcher.Dispatch(EventId.UI_POPUP_STATUS_CHANGED);

        // Views
        mediationBinder.Bind<InitView>().To<InitMediator>();
        // Each pair tells Strange which mediator to create and inject when a view of that type
        // registers. A view type left out here gets no mediator, so its screen never reacts.
        mediationBinder.Bind<FoxIntroView>().To<FoxIntroMediator>();
        mediationBinder.Bind<DebugView>().To<DebugMediator>();
        mediationBinder.Bind<SkyBackgroundView>().To<SkyBackgroundMediator>();
        mediationBinder.Bind<DynamicFloorsView>().To<DynamicFloorsMediator>();
        mediationBinder.Bind<EvidenceRoomView>().To<EvidenceRoomMediator>();
        mediationBinder.Bind<FinishedMissionView>().To<FinishedMissionMediator>();
        mediationBinder.Bind<MissionView>().To<MissionMediator>();
        mediationBinder.Bind<SceneryView>().To<SceneryMediator>();
        mediationBinder.Bind<PoliceCarView>().To<PoliceCarMediator>();
        mediationBinder.Bind<PoliceCarDriverView>().To<PoliceCarDriverMediator>();
        mediationBinder.Bind<GangsterCarView>().To<GangsterCarMediator>();
        mediationBinder.Bind<GangsterMissionView>().To<GangsterMissionMediator>();
        mediationBinder.Bind<ChaseOnFootView>().To<ChaseOnFootMediator>();
        mediationBinder.Bind<SpotTheBurglarView>().To<SpotTheBurglarMediator>();
        mediationBinder.Bind<WantedView>().To<WantedMediator>();
        mediationBinder.Bind<TutorialHideHouseButtonView>().To<TutorialHideHouseButtonMediator>();
        mediationBinder.Bind<TutorialZoomOutButtonView>().To<TutorialZoomOutMediator>();
        mediationBinder.Bind<HouseView>().To<HouseMediator>();
        mediationBinder.Bind<TutorialHouseView>().To<TutorialHouseMediator>();
        mediationBinder.Bind<CameraControllerHouseView>().To<CameraControllerHouseMediator>();
        mediationBinder.Bind<HouseButtonsUIView>().To<HouseButtonsUIMediator>();
        mediationBinder.Bind<RoomView>().To<RoomMediator>();
        mediationBinder.Bind<HiddenObjectView>().To<HiddenObjectMediator>();
        mediationBinder.Bind<TutorialHiddenObjectView>().To<TutorialHiddenObjectMediator>();
        mediationBinder.Bind<ItemUIView>().To<ItemUIMediator>();
        mediationBinder.Bind<CollectionsPopupView>().To<CollectionsPopupMediator>();
        mediationBinder.Bind<CharacterSetupView>().To<CharacterSetupMediator>();
        mediationBinder.Bind<StationView>().To<StationMediator>();
        mediationBinder.Bind<TutorialStationView>().To<TutorialStationMediator>();
        mediationBinder.Bind<GangsterStationView>().To<GangsterStationMediator>();
        mediationBinder.Bind<GarageView>().To<GarageMediator>();
        mediationBinder.Bind<UITransitionView>().To<UITransitionMediator>();
        mediationBinder.Bind<HomeView>().To<HomeMediator>();
        mediationBinder.Bind<SettingsView>().To<SettingsMediator>();
        mediationBinder.Bind<ParentAreaView>().To<ParentAreaMediator>();
        mediationBinder.Bind<MoreAppsView>().To<MoreAppsMediator>();
        mediationBinder.Bind<TeamPageView>().To<TeamPageMediator>();
        mediationBinder.Bind<RateUsView>().To<RateUsMediator>();
        mediationBinder.Bind<BannerView>().To<BannerMediator>();
        mediationBinder.Bind<ShopView>().To<ShopMediator>();

        // Once drops the binding after it fires, so a second INIT dispatch does not run
        // BindCommands again.
        commandBinder.Bind(GameContextEvent.INIT).To<BindCommands>().Once();
    }

    public override void Launch()
    {
        // Nothing in MapBindings is bound to START, so START depends on what BindCommands binds
        // during INIT, and INIT has to be dispatched first.
        dispatcher.Dispatch(GameContextEvent.INIT);
        dispatcher.Dispatch(ContextEvent.START);
    }
}
