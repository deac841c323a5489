/*
 * Car variant of the house vehicle, driving whatever object the garage view currently holds. On
 * Start and on every onNewCarLoaded event, it rebinds the container and Spine animation to that
 * object and plays "stand-start" once. StartVehicle slides the car to an off-screen x over four
 * seconds and loops "start-drive". It calls the callback after four seconds. The boarding, skin
 * and idle hooks do nothing.
 */
using System;
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class HouseCarController : HouseVehicleController
{
    private const int SPINE_DEFAULT_TRACK = 0;
    private const float MOVEMENT_DURATION = 4f;
    
    public GameObject carContainer;
    public GameObject offScreenPosition;
    public SkeletonAnimation spineAnimation;

    public GarageView garageView;
    
    
    private void Start()
    {
        // If the garage has no vehicle yet, setup waits for the first onNewCarLoaded event.
        if (garageView.currentVehicle != null)
        {
            SetupCar(garageView.currentVehicle);
        }
        
        garageView.onNewCarLoaded += HandleNewCarLoaded;
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the garage view from invoking this handler after the controller is
        // destroyed.
        garageView.onNewCarLoaded -= HandleNewCarLoaded;
    }

    private void HandleNewCarLoaded(PoliceCarId carId)
    {
        SetupCar(garageView.currentVehicle);
    }
    
    private void SetupCar(GameObject currentVehicle)
    {
        // Overwrites the inspector references, so carContainer and spineAnimation always follow
        // the latest loaded car.
        carContainer = currentVehicle;
        spineAnimation = currentVehicle.GetComponent<SkeletonAnimation>();
        spineAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand-start", false);
    }

    public override void SetSkin(CharacterSkinData skinData)
    {     
        
    }

    public override void PreventIdle()
    {
    }

    public override void CharacterEnters()
    {
    }

    public override void DriverEnters()
    {
    }

    public override void StartVehicle(Action onStarted)
    {
        carContainer.transform.DOMoveX(offScreenPosition.transform.position.x, MOVEMENT_DURATION).SetEase(Ease.InQuad);

        spineAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "start-drive",true);
        Debug.Log("STARTING VEHICLE");
        StartCoroutine(MoveCarOut(onStarted));
    }

    IEnumerator MoveCarOut(Action onFinished)
    {
        // The two two-second waits add up to MOVEMENT_DURATION, so onFinished runs as the move
        // tween ends.
        yield return new WaitForSeconds(2);


        yield return new WaitForSeconds(2);
        onFinished();
    }
}
