/*
 * Runs the police car picker. On register it picks a random driver and shows the currently
 * selected car, if there is one. A next-car request tweens the shown car out and then loads the
 * next configured car. When the view reports the load, the mediator records the selection, applies
 * the driver skin and tweens the car back in, and only then accepts input again.
 */
using strange.extensions.mediation.impl;

public class GarageMediator : EventMediator
{
    [Inject]
    public GarageView view { get; set; }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    /// <summary>
    /// Set to false as soon as a switch starts and back to true when the tween-in completes, so
    /// repeated requests cannot start overlapping tweens.
    /// </summary>
    private bool _acceptingInput;

    public override void OnRegister()
    {
        base.OnRegister();

        SetUpRandomDriver();

        view.onNewCarLoaded += OnNewCarLoaded;
        view.onNextCar += HandleNextCar;

        if (mission.selectedPoliceCar != PoliceCarId.None)
        {
            view.Setup(mission.selectedPoliceCar);
        }

        _acceptingInput = true;
    }

    private void OnDestroy()
    {
        view.onNewCarLoaded -= OnNewCarLoaded;
        view.onNextCar -= HandleNextCar;
    }

    private void SetUpRandomDriver()
    {
        // The driver is chosen once per registration and reused for every car shown afterwards.
        mission.selectedPoliceCarDriver = mission.availablePoliceCarDrivers.GetNextRandom();
    }

    private void HandleNextCar()
    {
        if (!_acceptingInput)
        {
            return;
        }

        _acceptingInput = false;
        audioService.PlayEffect(AudioId.CarSwitchSound);

        view.TweenOutCar(() =>
        {
            int currentCarIndex =
                    configuration.mission.availablePoliceCars.FindIndex(item => mission.selectedPoliceCar == item);

            // Wraps to the first car after the last. If the current car is not in the list,
            // FindIndex returns -1 and the first car is chosen.
            int newCarIndex = (currentCarIndex + 1) % configuration.mission.availablePoliceCars.Count;

            view.Setup(configuration.mission.availablePoliceCars[newCarIndex]);
        });
    }

    private void OnNewCarLoaded(PoliceCarId carId)
    {
        mission.selectedPoliceCar = carId;
        view.SetUpSkin(new VehicleSkinData {characterId = mission.selectedPoliceCarDriver});
        view.TweenInCar(() => _acceptingInput = true);
    }
}
