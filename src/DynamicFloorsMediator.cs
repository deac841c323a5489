/*
 * When the view raises its start event, fetches the unlocked room ids from the hidden-object
 * configuration and passes them to the view's Setup.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;

public class DynamicFloorsMediator : EventMediator
{
    [Inject]
    public DynamicFloorsView view { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        view.onStart += OnStart;
    }

    /// <summary>
    /// Unsubscribes the handler that OnRegister added.
    /// </summary>
    private void OnDestroy()
    {
        view.onStart -= OnStart;
    }

    private void OnStart()
    {
        List<string> unlockedRoomIds = configuration.hiddenObject.GetUnlockedRoomIds();
        view.Setup(unlockedRoomIds);
    }
}
