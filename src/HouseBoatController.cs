/*
 * Boat variant of the house vehicle. It bobs the container when a character boards. On start it
 * slides the boat container to an off-screen x over five seconds. The skin, idle and driver hooks
 * do nothing.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;


public class HouseBoatController : HouseVehicleController
{
    const float MOVEMENT_DURATION = 5;
    public GameObject boatContainer;
    public GameObject offScreenPosition;
    public GameObject container;
    public CharacterMovementPosition bossJumpOff;
    public CharacterMovementPosition bossJumpTo;
    public GameObject bossBoatContainer;
    Tweener _characterEnterTween;

    public override void SetSkin(CharacterSkinData skinData)
    {     
    }

    public override void PreventIdle()
    {
        
    }

    public override void CharacterEnters()
    {
        // While a bounce tween is running, new ones are refused so repeated boardings don't stack
        // offsets; OnComplete clears the field to allow the next bounce.
        if (_characterEnterTween != null)
        {
            return;
        }
            
        var pos = boatContainer.transform.localPosition;
        // Moves the container to 0.2 below the boat container's local y in 0.1 s, then yoyos back:
        // two loops make one dip and one return.
        _characterEnterTween = container.transform.DOLocalMoveY(pos.y-0.2f, 0.1f).SetEase(Ease.InOutCubic).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            _characterEnterTween = null;
        });
    }

    public override void DriverEnters()
    {
        
    }

    public override void StartVehicle(Action onStarted)
    {
        boatContainer.transform.DOMoveX(offScreenPosition.transform.position.x, MOVEMENT_DURATION).SetEase(Ease.InQuad);
        StartCoroutine(MoveBoatOut(onStarted));
    }

    IEnumerator MoveBoatOut(Action onFinished)
    {      
        // The two waits total seven seconds, two more than MOVEMENT_DURATION, so onFinished runs
        // after the slide has ended.
        yield return new WaitForSeconds(3);

        yield return new WaitForSeconds(4);
        onFinished();
    }
}
