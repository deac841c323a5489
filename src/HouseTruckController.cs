/*
 * Truck variant of the house vehicle. It forwards skin, boarding and idle-lock calls to its Spine
 * controller and idle decoration. StartVehicle switches to the driving state and slides the truck
 * container to an off-screen x over five seconds. A coroutine calls the callback before that slide
 * ends.
 */
using DG.Tweening;
using System;
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;


public class HouseTruckController : HouseVehicleController
{
    const int SPINE_DEFAULT_TRACK = 0;
    const float MOVEMENT_DURATION = 5;
    public GameObject truckContainer;
    public GameObject offScreenPosition;
    
    public TruckSpineController spineController;
    public VehicleIdleTouchDecoration idleTouchDecoration;

    public override void SetSkin(CharacterSkinData skinData)
    {     
        spineController.SetSkin(skinData);
    }

    public override void PreventIdle()
    {
        idleTouchDecoration.Lock();
    }

    public override void CharacterEnters()
    {
        spineController.SetState(TruckSpineController.State.HopIn);
    }

    public override void DriverEnters()
    {
        spineController.SetState(TruckSpineController.State.HopInBig);
    }

    public override void StartVehicle(Action onStarted)
    {
        truckContainer.transform.DOMoveX(offScreenPosition.transform.position.x, MOVEMENT_DURATION).SetEase(Ease.InQuad);
        spineController.SetState(TruckSpineController.State.DriveWithWheels);
        Debug.Log("STARTING VEHICLE");
        StartCoroutine(MoveTruckOut(onStarted));
    }

    IEnumerator MoveTruckOut(Action onFinished)
    {      
        // The two waits total four seconds, one less than MOVEMENT_DURATION, so onFinished runs
        // while the truck is still moving.
        yield return new WaitForSeconds(2);


        yield return new WaitForSeconds(2);
        onFinished();
    }
}
