/*
 * Scripts the tutorial police station. On registration it clears hints, jumps the camera to the
 * start node and plays the intro pan. When the pan ends it shows the answer-phone button and
 * starts the call with a hint. Answering shows the swap-cars button after 4 s and its hint after 8
 * s. The third car swap replaces that button with the start-mission button and shows a patrol hint
 * 2 s later. Touching a car records the "tuts0f" marker and requests a save.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class TutorialStationMediator : StationMediator
{
    public override StationView stationView { get; set; }
    
    [Inject]
    public virtual TutorialStationView tutorialStationView { get; set; }
    
    [Inject]
    public UserState userState { get; set; }
    
    /// <summary>
    /// Points the base class at the injected tutorial view, so inherited handlers drive the same
    /// object.
    /// </summary>
    protected override StationView view => tutorialStationView;
    
    protected override string sceneToUnload => "TutorialStation";

    protected override string patrolScene => "TutorialPatrol";

    private int _amountCarsSwapped;
    
    public override void OnRegister()
    {
        base.OnRegister();
        
        // Removes the back-button action under the inherited id after the base registration.
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        
        tutorialStationView.onCarsSwapped += HandleCarsSwapped;
        
        tutorialStationView.DisableAllHints();
        tutorialStationView.MoveCameraToStartPosition();
        tutorialStationView.RunIntroCameraPan(() =>
        {
            tutorialStationView.answerPhoneButton.SetActive(true);
            
            view.alertSubView.StartPhoneCall();
            tutorialStationView.ShowPhoneCallHint();
        });
    }

    protected override void OnDestroy()
    {
        tutorialStationView.onCarsSwapped -= HandleCarsSwapped;
        
        base.OnDestroy();
    }

    private void HandleCarsSwapped()
    {
        _amountCarsSwapped++;

        // Counts 1 and 2 do nothing; the third swap makes the count 3 and switches to the
        // start-mission step. Any later swap repeats these steps.
        if (_amountCarsSwapped > 2)
        {
            tutorialStationView.swapCarsButton.SetActive(false);
            tutorialStationView.DisableAllHints();
            
            tutorialStationView.startMissionButton.SetActive(true);
            
            this.ExecuteDelayed(2f, () =>
            {
                tutorialStationView.ShowStartPatrolHint();
            });
        }
    }
    
    /// <summary>
    /// Overridden to do nothing.
    /// </summary>
    protected override void SetUpEvent()
    {
        // empty
    }

    protected override void HandleRespondedToPhone()
    {
        // Hints are cleared before the base handling, so the phone hint is gone when the next step
        // begins.
        tutorialStationView.DisableAllHints();
        
        base.HandleRespondedToPhone();

        this.ExecuteDelayed(4f, () =>
        {
            tutorialStationView.swapCarsButton.SetActive(true);
        });
        
        this.ExecuteDelayed(8f, () =>
        {
            tutorialStationView.ShowSwapCarsHint();
        });
    }

    protected override void HandleCarTouched()
    {
        tutorialStationView.DisableAllHints();
        
        base.HandleCarTouched();

        userState.AddProgressMarker("tuts0f");
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
    }
}
