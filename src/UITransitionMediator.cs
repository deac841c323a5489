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
    // The state follows the last request, so a Show during the hide animation is not dropped and
    // repeated Show calls during the show animation are.
    if (_state == State.Shown)
    {
      return;
    }
    _state = State.Shown;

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
    _state = State.Hidden;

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
  /// Runs after both show and hide finish. The action is cleared before it is invoked, so an action
  /// may set a new continueAction for the next transition.
  /// </summary>
  private void ExecuteContinueAction()
  {
    Debug.Log("[UITransitionMediator::ExecuteContinueAction] Continue");
    if (uiState.continueAction != null)
    {
      System.Action continueAction = uiState.continueAction;
      uiState.continueAction = null;
      continueAction.Invoke();
    }
  }
}
