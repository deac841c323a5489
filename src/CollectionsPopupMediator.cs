/*
 * Connects the collections popup view to app events and UI state. After registration it opens the
 * view in one of two ways. A direct open request shows it with `false`. A found hidden item shows
 * it with `true` and plays a success sound. Each open counts an active popup and maps the back
 * button to the view's close. Closing undoes both and requests the Home screen. A completed
 * collection is forwarded as a staff-skin update event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class CollectionsPopupMediator : EventMediator
{
    /// <summary>
    /// Key for the back-button action; adding and removing must use the same id to pair up.
    /// </summary>
    private const string BACK_BUTTON_ACTION_ID = "collections";
    
    [Inject]
    public CollectionsPopupView view { get; set; }

    [Inject]
    public UIState uiState { get; set; }
    
    [Inject]
    public AudioService audioService { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();

        // The view is initialised before any listener is attached, so no open event can reach an
        // uninitialised view.
        view.Init();
        
        dispatcher.AddListener(EventId.HO_ITEM_FOUND, OnHiddenItemFound);
        dispatcher.AddListener(EventId.OPEN_COLLECTION_POPUP, ShowPopup);
        view.onClose += OnClose;
        view.onCollectionCompleted += OnCollectionCompleted;
    }
    
    /// <summary>
    /// Mirrors every subscription made in `OnRegister`, so a destroyed mediator receives no more
    /// events.
    /// </summary>
    private void OnDestroy()
    {
        dispatcher.RemoveListener(EventId.HO_ITEM_FOUND, OnHiddenItemFound);
        dispatcher.RemoveListener(EventId.OPEN_COLLECTION_POPUP, ShowPopup);
        view.onClose -= OnClose;
        view.onCollectionCompleted -= OnCollectionCompleted;
    }

    private void ShowPopup()
    {
        view.Show(false);
        
        // Opening adds one active popup and one back-button entry; `OnClose` removes one of each.
        uiState.AddActivePopup();
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, view.OnClose);
    }
    
    private void OnHiddenItemFound()
    {
        view.Show(true);
        
        audioService.PlayEffect(AudioId.UICollectionSuccess);
        
        uiState.AddActivePopup();
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, view.OnClose);
    }

    private void OnClose()
    {
        uiState.RemoveActivePopup();
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new System.Collections.Generic.List<UIScreenId>
        {
            UIScreenId.Home
        });
    }

    private void OnCollectionCompleted()
    {
        dispatcher.Dispatch(EventId.HOUSE_UPDATE_STAFF_SKIN);
    }
}
