/*
 * Helicopter variant of the house vehicle. It forwards skin, boarding and idle-lock calls to its
 * Spine controller and idle decoration. StartVehicle plays a DOTween sequence: start state, a
 * two-second wait, a rise, then a diagonal flight out. The take-off sound starts right away.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class HouseHelicopterController : HouseVehicleController
{
    public HeliSpineController spineController;
    public GameObject container;
    public CharacterMovementPosition heliUp;
    public CharacterMovementPosition heliOut;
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
        spineController.SetState(HeliSpineController.State.HopIn);
    }

    public override void DriverEnters()
    {
        spineController.SetState(HeliSpineController.State.HopInPilot);
    }

    public override void StartVehicle(Action onStarted)
    {
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(() =>
        {
            spineController.SetState(HeliSpineController.State.Start);
        });
        seq.AppendInterval(2.0f);
        seq.Append(container.transform.DOMoveY(heliUp.y, 1.5f));
        seq.Append(container.transform.DOMoveX(heliOut.x, 2f).SetEase(Ease.Linear));
        // Timeline: callback at 0 s, wait to 2 s, rise from 2 to 3.5 s, X move from 3.5 to 5.5 s.
        // Inserting the Y tween at 3.5 s runs it alongside the X move, so the exit is diagonal and
        // onStarted fires at 5.5 s.
        seq.Insert(3.5f, container.transform.DOMoveY(heliOut.y, 2f).SetEase(Ease.Linear));
        
        seq.AppendCallback(() =>
        {
            onStarted();
        });
        
        seq.Play();
        
        // The sound plays when StartVehicle is called, two seconds before the rise begins.
        Singleton.Get<AudioService>().PlayEffect(AudioId.HelicopterTakeOff);
    }
}
