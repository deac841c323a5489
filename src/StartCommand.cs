/*
 * Runs the startup sequence. It dispatches config, user, language and purchase initialization in
 * order, and forwards the back button service's callback as an event.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;


using UnityEngine;

public class StartCommand : EventCommand
{
    [Inject]
    public BackButtonService backButtonService { get; set; }

    public override void Execute()
    {
        Debug.Log("[StartCommand::Execute] Starting ...");

        // start services
        dispatcher.Dispatch(EventId.INIT_CONFIG);
        dispatcher.Dispatch(EventId.INIT_USER);
        dispatcher.Dispatch(EventId.INIT_LANGUAGES);
        // The order matters: purchase updates read the loaded config and user state, and unlocking
        // reads the ids those updates add.
        dispatcher.Dispatch(EventId.PURCHASE_UPDATE_PURCHASED_PACKAGES);
        dispatcher.Dispatch(EventId.PURCHASE_UNLOCK_PURCHASES);

        backButtonService.onBackButtonPressed += () => {
            dispatcher.Dispatch(EventId.BACK_BUTTON_PRESSED);
        };
    }
}
