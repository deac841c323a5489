using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class UITransitionMediator : EventMediator
{
  [Inject] public UITransitionView view { get; set; }
  [Inject] public UIState uiState { get; set; }
  [Inject] public AudioService audioService { get; set; }

  private State _state;

  private enum State
  {
    None,
    Shown,
    Hidden
  }

  public override void OnRegister()
  {
    base.OnRegister();

    view.onShown += OnShown;
    view.onHidden += OnHidden;

    // Starts as Hidden, so a Hide request before any Show is ignored.
    _state = State.Hidden;
    dispatcher.AddListener(EventId.UI_TRANSITION_SHOW, Show);
    dispatcher.AddListener(EventId.UI_TRANSITION_HIDE, Hide);
  }

  private void OnDestroy()
  {
    view.onShown -= OnShown;
    view.onHidden -= OnHidden;
    dispatcher.RemoveListener(EventId.UI_TRANSITION_SHOW, Show);
    dispatcher.RemoveListener(EventId.UI_TRANSITION_HIDE, Hide);
  }

  private void Show(IEvent payload)
  {
    // State changes only in OnShown and OnHidden, so repeated Show calls during the animation are
    // not blocked and restart it.
    if (_state == State.Shown)
    {
      return;
    }

    Debug.Log("[UITransitionMediator::Show] Showing UI transition");
    view.Show();
    audioService.PlayEffect(AudioId.UITransitionIn);
  }

  private void Hide(IEvent payload)
  {
    if (_state == State.Hidden)
    {
      return;
    }

    Debug.Log("[UITransitionMediator::Hide] Hiding UI transition");
    view.Hide();
    audioService.PlayEffect(AudioId.UITransitionOut);
  }

  private void OnShown()
  {
    _state = State.Shown;

    ExecuteContinueAction();
  }

  private void OnHidden()
  {
    _state = State.Hidden;

    ExecuteContinueAction();
  }

  /// <summary>
  /// Runs after both show and hide finish. The action is invoked before it is cleared, so an action
  /// that sets a new continueAction has it overwritten with null.
  /// </summary>
  private void ExecuteContinueAction()
  {
    Debug.Log("[UITransitionMediator::ExecuteContinueAction] Continue");
    if (uiState.continueAction != null)
    {
      uiState.continueAction.Invoke();
      uiState.continueAction = null;
    }
  }
}
