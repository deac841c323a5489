/*
 * Shows the house button only if the "tutm0h" progress marker already exists. The first time the
 * marker is missing, it is then added and saved.
 */
using strange.extensions.mediation.impl;

public class TutorialHideHouseButtonMediator : EventMediator
{
    [Inject]
    public TutorialHideHouseButtonView view { get; set; }
    
    [Inject]
    public UserState userState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        // The visibility is read before the marker is added. On the very first registration the
        // button is therefore hidden, and from the next one it is visible.
        view.SetHouseButtonVisible(userState.HasProgressMarker("tutm0h"));

        if (!userState.HasProgressMarker("tutm0h"))
        {
            userState.AddProgressMarker("tutm0h");
            dispatcher.Dispatch(EventId.SAVE_USER_STATE);
        }
    }
}
