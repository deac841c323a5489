/*
 * Mediator that shows the current hidden-object item when a search starts, and clears it when an
 * item is found.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class ItemUIMediator : EventMediator
{
    [Inject]
    public ItemUIView view { get; set; }
    
    [Inject]
    public HiddenObjects hiddenObjects { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();
        dispatcher.AddListener(EventId.HO_SEARCH_STARTED, OnSearchStarted);
        dispatcher.AddListener(EventId.HO_ITEM_FOUND, OnItemFound);
    }

    private void OnDestroy()
    {
        dispatcher.RemoveListener(EventId.HO_SEARCH_STARTED, OnSearchStarted);
        dispatcher.RemoveListener(EventId.HO_ITEM_FOUND, OnItemFound);
    }

    private void OnSearchStarted(IEvent payload)
    {
        // The id is read from the injected model at dispatch time, so currentItem must be set
        // before HO_SEARCH_STARTED is dispatched.
        view.ShowItem(hiddenObjects.currentItem.id);
    }

    private void OnItemFound(IEvent payload)
    {
        view.ClaimCurrentItem();
    }
}
