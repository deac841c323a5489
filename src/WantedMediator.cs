/// <summary>
/// Wires the wanted screen into the UI. On registration it adds the view's exit handler as a
/// back-button action under a fixed id, then runs the view's SetUp. On destroy it removes that
/// action by the same id.
/// </summary>
public class WantedMediator : SOLLENEXBaseMediator 
{
    const string BACK_BUTTON_ACTION_ID = "wanted";

    [Inject] 
    public WantedView wantedView { get; set; }
    
    public override SOLLENEXBaseView sollenexBaseView { get; set; }
    protected override SOLLENEXBaseView view { get { return wantedView; } }

    public override void OnRegister()
    {
        base.OnRegister();
        
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, view.HandleExitButtonPressed);
    
        wantedView.SetUp();
    }

    protected override void OnDestroy()
    {
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
    }
}
