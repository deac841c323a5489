/*
 * Once registered, passes the injected user state to the evidence room view so it can show the
 * collected loot.
 */
using strange.extensions.mediation.impl;

public class EvidenceRoomMediator : EventMediator
{
    [Inject]
    public EvidenceRoomView evidenceView { get; set; }

    [Inject]
    public UserState userState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        evidenceView.Setup(userState);
    }
}
