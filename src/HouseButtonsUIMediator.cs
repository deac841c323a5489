/*
 * Mediator that swaps the house buttons on zoom events. Zooming in hides the home button and shows
 * zoom-out; zooming out does the reverse. Listeners added at registration are removed on
 * destruction.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class HouseButtonsUIMediator : EventMediator
{
    [Inject]
    public HouseButtonsUIView view { get; set; }

    [Inject]
    public House house { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        dispatcher.AddListener(EventId.HOUSE_ZOOM_IN, OnZoomIn);
        dispatcher.AddListener(EventId.HOUSE_ZOOM_OUT, OnZoomOut);
    }

    private void OnDestroy()
    {
        // Removing both listeners here stops the dispatcher from calling into a destroyed
        // mediator.
        dispatcher.RemoveListener(EventId.HOUSE_ZOOM_IN, OnZoomIn);
        dispatcher.RemoveListener(EventId.HOUSE_ZOOM_OUT, OnZoomOut);
    }

    private void OnZoomIn(IEvent payload)
    {
        view.SetHomeButtonVisible(false);
        view.SetZoomOutButtonVisible(true);
    }

    private void OnZoomOut(IEvent payload)
    {
        view.SetHomeButtonVisible(true);
        view.SetZoomOutButtonVisible(false);
    }
}
