using System;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base mediator and view for scenes that return to the Station scene. The view raises onStart from
/// Start and onExitButtonPressed from its button handler. The mediator subscribes to both in
/// OnRegister and removes them in OnDestroy. Exiting stores a continuation in uiState and
/// dispatches UI_TRANSITION_SHOW. The continuation stops audio and calls view.Exit, which loads
/// Station and unloads the view's own scene.
/// </summary>
public class SOLLENEXBaseMediator : EventMediator
{
    [Inject] public virtual SOLLENEXBaseView sollenexBaseView {get; set;}
    /// <summary>
    /// Subclasses can override view to return a more specific type while keeping the handlers here.
    /// </summary>
    protected virtual SOLLENEXBaseView view { get {return sollenexBaseView;}}

    [Inject] public AudioService audioService {get;set;}
    [Inject] public UIState uiState {get;set;}

    protected bool _acceptingInput;

    public override void OnRegister()
    {
        base.OnRegister();

        view.onExitButtonPressed += HandleExitButtonPressed;
        view.onStart += HandleStart;

        // Input is accepted only once registration has finished.
        _acceptingInput = true;
    }

    protected virtual void OnDestroy()
    {
        view.onExitButtonPressed -= HandleExitButtonPressed;
        view.onStart -= HandleStart;
    }

    protected virtual void HandleStart()
    {
        dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);
    }

    protected virtual void HandleExitButtonPressed()
    {
        if(!_acceptingInput)        // avoid double tap of the back button while transition is trying to open the main map
            return;

        // Nothing in this file sets this back to true, so a second press is ignored for the rest
        // of this mediator's life.
        _acceptingInput = false;

        audioService.PlayEffect(AudioId.UIButtonClickedStandard);

        ReturnToStation();
    }

    protected virtual void ReturnToStation()
    {
        // The stop-audio and exit steps are deferred until whoever handles UI_TRANSITION_SHOW runs
        // uiState.continueAction.
        uiState.continueAction = () => {
            audioService.StopAllLoops();
            audioService.StopMusic();
            view.Exit();
        };

        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }
}

public class SOLLENEXBaseView : strange.extensions.mediation.impl.View
{
    public event Action onExitButtonPressed = delegate{};
    public event Action onStart = delegate{};

    protected override void Start()
    {
        base.Start();

        // Raised after base.Start, so the mediator sees it only if it has subscribed by then.
        onStart();
    }

    public virtual void HandleExitButtonPressed()
    {
        onExitButtonPressed();
    }

    public virtual void Exit()
    {
        SceneManager.LoadSceneAsync("Station",LoadSceneMode.Additive);
        // Unloads whichever scene holds this view, and frees unused assets only after that unload
        // completes.
        var operation = SceneManager.UnloadSceneAsync(gameObject.scene.name);
        operation.completed += delegate(AsyncOperation obj) {
            Resources.UnloadUnusedAssets();
        };
    }
}
