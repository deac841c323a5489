/// <summary>
/// Links the injected view to the injected mission: on registration it subscribes to car loads and
/// then loads the selected car if there is one, so that first load also gets the selected driver's
/// skin; it unsubscribes on destroy.
/// </summary>
public class PoliceCarMediator : strange.extensions.mediation.impl.EventMediator
{
    [Inject]
    public PoliceCarView view { get; set; }

    [Inject]
    public Mission mission { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        view.onNewCarLoaded += HandleNewCarLoaded;

        if (mission.selectedPoliceCar != PoliceCarId.None)
        {
            view.Setup(mission.selectedPoliceCar);
        }
    }

    private void OnDestroy()
    {
        view.onNewCarLoaded -= HandleNewCarLoaded;
    }

    private void HandleNewCarLoaded(PoliceCarView obj)
    {
        view.SetUpSkin(new VehicleSkinData() { characterId = mission.selectedPoliceCarDriver });
    }
}
