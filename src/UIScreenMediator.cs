/*
 * Keeps a per-screen state machine (None, Showing, Shown, Hiding, Hidden) for a mediator of a
 * UIScreenView. It listens for UI_SCREENS_SHOW and UI_SCREENS_HIDE, whose data is a list of screen
 * ids, and acts only when its own screenId is in that list and the current state allows the move.
 * The view's onShown and onHidden events complete a transition, and input counts as accepted only
 * in Shown.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UIScreenMediator : EventMediator
{
  [Inject] public virtual UIScreenView uiScreenView { get; set; }

  public virtual UIScreenId screenId => UIScreenId.None;
  public virtual bool acceptingInput => _acceptingInputStates.Contains(_state);
  protected virtual UIScreenView view => uiScreenView;

  protected State _state;

  /// <summary>
  /// Showing and Shown are absent, so a show request for a screen already showing or shown is
  /// ignored; _canHideState works the same way for hide.
  /// </summary>
  private static readonly List<State> _canShowState = new List<State>()
  {
    State.None,
    State.Hiding,
    State.Hidden
  };

  private static readonly List<State> _canHideState = new List<State>()
  {
    State.None,
    State.Showing,
    State.Shown
  };

  private static readonly List<State> _transitionState = new List<State>()
  {
    State.Showing,
    State.Hiding
  };

  private static readonly List<State> _acceptingInputStates = new List<State>()
  {
    State.Shown
  };

  public enum State
  {
    None,
    Showing,
    Shown,
    Hiding,
    Hidden
  }

  public override void OnRegister()
  {
    base.OnRegister();

    view.onShown += OnShown;
    view.onHidden += OnHidden;

    dispatcher.AddListener(EventId.UI_SCREENS_SHOW, OnUIScreensShow);
    dispatcher.AddListener(EventId.UI_SCREENS_HIDE, OnUIScreensHide);
  }

  protected virtual void OnDestroy()
  {
    view.onShown -= OnShown;
    view.onHidden -= OnHidden;

    dispatcher.RemoveListener(EventId.UI_SCREENS_SHOW, OnUIScreensShow);
    dispatcher.RemoveListener(EventId.UI_SCREENS_HIDE, OnUIScreensHide);
  }

  private void OnUIScreensShow(IEvent payload)
  {
    WithIdsDo(payload, (ids) =>
    {
      if (!ids.Contains(screenId) || !_canShowState.Contains(_state))
      {
        return;
      }
      Show();
    });
  }

  protected virtual void Show()
  {
    Debug.LogFormat("[UIScreenMediator::OnUIScreensShow] Showing screen with id={0}", screenId);
    // A show that arrives while Hiding cancels the running hide before the new transition starts.
    if (_transitionState.Contains(_state))
    {
      view.CancelCurrentTransition();
    }

    _state = State.Showing;
    view.Show();
  }

  private void OnUIScreensHide(IEvent payload)
  {
    WithIdsDo(payload, (ids) =>
    {
      if (!ids.Contains(screenId) || !_canHideState.Contains(_state))
      {
        return;
      }
      Hide();
    });
  }

  protected virtual void Hide()
  {
    Debug.LogFormat("[UIScreenMediator::OnUIScreensShow] Hiding screen with id={0}", screenId);
    if (_transitionState.Contains(_state))
    {
      view.CancelCurrentTransition();
    }

    _state = State.Hiding;
    view.Hide();
  }

  private void WithIdsDo(IEvent payload, Action<List<UIScreenId>> callback)
  {
    List<UIScreenId> screenIdList = null;

    try
    {
      // Data of another type throws here and is only logged; null data passes the cast and also
      // skips the callback.
      screenIdList = (List<UIScreenId>)payload.data;
    }
    catch (Exception)
    {
      Debug.LogError("[UIScreenMediator::WithIdsDo] Failed to parse ids");
    }

    if (screenIdList != null)
    {
      callback(screenIdList);
    }
  }

  protected virtual void OnShown()
  {
    // Only a completion for the transition still in progress counts: a late onShown that arrives
    // after Hide has set Hiding leaves the state alone.
    if (_state == State.Showing)
    {
      _state = State.Shown;
    }
  }

  protected virtual void OnHidden()
  {
    if (_state == State.Hiding)
    {
      _state = State.Hidden;
    }
  }
}
