/*
 * Connects CameraControllerHouseView to the event dispatcher in both directions. Zoom callbacks
 * raised by the view go out as HOUSE_ZOOM_IN and HOUSE_ZOOM_OUT events. House-state and
 * popup-status events come in and either move the camera to the alert node or lock and unlock its
 * input. Listeners are added in OnRegister and removed in OnDestroy, so each handler is attached
 * only while the mediator exists.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class CameraControllerHouseMediator : EventMediator
{
    [Inject] public CameraControllerHouseView view { get; set; }
    [Inject] public House house { get; set; }
    [Inject] public Mission mission { get; set; }
    [Inject] public UIState uiState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        view.onZoomIn += OnZoomIn;
        view.onZoomOut += OnZoomOut;
        
        dispatcher.AddListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);
        
        dispatcher.AddListener(EventId.UI_POPUP_STATUS_CHANGED, OnPopupStatusChanged);
    }

    private void OnDestroy()
    {
        view.onZoomIn -= OnZoomIn;
        view.onZoomOut -= OnZoomOut;
        
        dispatcher.RemoveListener(EventId.HOUSE_STATE_UPDATED, OnHouseStateUpdated);
        dispatcher.RemoveListener(EventId.UI_POPUP_STATUS_CHANGED, OnPopupStatusChanged);
    }

    private void OnZoomIn()
    {
        Debug.Log("[CameraControllerHouseMediator::OnZoomIn] Zooming in");
        dispatcher.Dispatch(EventId.HOUSE_ZOOM_IN);
    }

    private void OnZoomOut()
    {
        Debug.Log("[CameraControllerHouseMediator::OnZoomOut] Zooming out");
        dispatcher.Dispatch(EventId.HOUSE_ZOOM_OUT);
    }

    private void OnHouseStateUpdated(IEvent payload)
    {
        // Any house state other than AlertAccepted is ignored here.
        if (house.state == House.State.AlertAccepted)
        {
            view.MoveToAlertNode();
        }
    }

    /// <summary>
    /// The view's lock is a counter. This mediator adds a lock only when the view is not already
    /// locked, and releases one only when no popup is active, so repeated popup events do not pile
    /// up locks.
    /// </summary>
    private void OnPopupStatusChanged(IEvent payload)
    {
        if (uiState.popupActive && !view.inputLocked)
        {
            view.LockInput();
        }
        else if (view.inputLocked && !uiState.popupActive)
        {
            view.UnlockInput();
        }
    }
}
