/*
 * Shows the zoom-out hint on the first house zoom-in only, and hides it on any zoom-out. The first
 * zoom-in is detected by the missing "tutz0f" progress marker. That marker is added and saved at
 * the same time, so later zoom-ins never show the hint again. Both listeners are removed in
 * `OnDestroy`.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class TutorialZoomOutMediator : EventMediator
{
    [Inject]
    public TutorialZoomOutButtonView view { get; set; }
    
    [Inject]
    public UserState userState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        
        dispatcher.AddListener(EventId.HOUSE_ZOOM_IN, OnZoomIn);
        dispatcher.AddListener(EventId.HOUSE_ZOOM_OUT, OnZoomOut);
    }

    private void OnDestroy()
    {
        dispatcher.RemoveListener(EventId.HOUSE_ZOOM_IN, OnZoomIn);
        dispatcher.RemoveListener(EventId.HOUSE_ZOOM_OUT, OnZoomOut);
    }

    private void OnZoomIn(IEvent payload)
    {
        if (!userState.HasProgressMarker("tutz0f"))
        {
            userState.AddProgressMarker("tutz0f");
            dispatcher.Dispatch(EventId.SAVE_USER_STATE);
            view.SetTutorialActive(true);
        }
    }

    private void OnZoomOut(IEvent payload)
    {
        view.SetTutorialActive(false);
    }
}
