/*
 * Registers the event-to-command table for the context. The startup command is bound Once, so it
 * runs a single time. Each later dispatch of any other bound event runs its command with injected
 * properties.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.context.api;
using UnityEngine;

public class BindCommands : EventCommand
{
    public override void Execute()
    {
        Debug.Log($"[{nameof(BindCommands)}::{nameof(Execute)}] Binding commands");

        // INIT
        commandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();
        // These bindings handle the events StartCommand dispatches in sequence, plus save, reset
        // and language changes requested elsewhere.
        commandBinder.Bind(EventId.INIT_USER).To<InitUserCommand>();
        commandBinder.Bind(EventId.INIT_LANGUAGES).To<InitLanguagesCommand>();
        commandBinder.Bind(EventId.INIT_CONFIG).To<InitConfigCommand>();
        commandBinder.Bind(EventId.INIT_PURCHASES).To<InitPurchases>();
        commandBinder.Bind(EventId.RESET_USER).To<ResetUserCommand>();
        commandBinder.Bind(EventId.SAVE_USER_STATE).To<SaveUserStateCommand>();
        commandBinder.Bind(EventId.CHANGE_LANGUAGE).To<ChangeLanguage>();

        // Hidden Objects
        commandBinder.Bind(EventId.HO_SET_UP_AVAILABLE_ITEMS).To<SetUpAvailableItems>();
        commandBinder.Bind(EventId.HO_INITIALIZE_NEW_ITEM_SET).To<InitializeNewItemSet>();
        commandBinder.Bind(EventId.HO_SET_NEW_CURRENT_ITEM).To<SetNewCurrentItem>();
        commandBinder.Bind(EventId.HO_COLLECT_CURRENT_ITEM).To<CollectCurrentItem>();

        // Mission
        commandBinder.Bind(EventId.MISSION_SELECT_SCENE).To<SelectMissionScene>();

        // In-App Purchases
        commandBinder.Bind(EventId.PURCHASE_UNLOCK_PURCHASES).To<UnlockPurchases>();
        // AddPackage expects the purchase model to hold a pending package when this event is
        // dispatched.
        commandBinder.Bind(EventId.PURCHASE_ADD_PACKAGE).To<AddPackage>();
        commandBinder.Bind(EventId.PURCHASE_UPDATE_PURCHASED_PACKAGES).To<UpdatedPurchasedPackages>();


        // StartCommand turns the back button service's callback into this event.
        commandBinder.Bind(EventId.BACK_BUTTON_PRESSED).To<BackButtonPressed>();
    }
}
