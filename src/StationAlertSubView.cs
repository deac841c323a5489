/*
 * Plays the station's phone-call and alert sequence. StartPhoneCall shows the answer trigger and
 * ringing items and repeats the ring animation every 3 s. A tap raises onRespondedToPhone.
 * StartAlert stops the ringing, plays pick-up and talk, moves the camera to the phone, then to the
 * overview and the garage, and turns on the alert.
 */
using System;
using System.Collections;
using DorteTro.Shared.Extensions;
using Spine.Unity;
using UnityEngine;

public class StationAlertSubView : MonoBehaviour {
    public event Action onRespondedToPhone = delegate { };
    public SkeletonAnimation officerSkeletonAnimation;
    public GameObject answerPhoneTouchTrigger;
    public GameObject startMissionTouchTrigger;
    public GameObject alertSignal;
    public CameraNode phoneCameraNode;
    public CameraNode garageCameraNode;
    public CameraControllerHouseView cameraController;

    public GameObject[] phoneRingingItems;

    /// <summary>
    /// Set by the ring loop and cleared by RunStartAlert; this is the only way the loop ends.
    /// </summary>
    private bool _shouldRunPhoneCall;

    public void StartPhoneCall()
    {
        StartCoroutine(RunPhoneCall());
    }

    private IEnumerator RunPhoneCall()
    {
        answerPhoneTouchTrigger.SetActive(true);
        officerSkeletonAnimation.state.SetAnimation(0, "sit-ring", true);
        _shouldRunPhoneCall = true;

        foreach (GameObject phoneRingingItem in phoneRingingItems)
        {
            phoneRingingItem.SetActive(true);
        }
        
        AudioService.instance.PlayLoop(AudioId.TelephoneRings);

        // The flag is checked only after each 3 s wait, so one more ring cycle can start after
        // StartAlert.
        while (_shouldRunPhoneCall)
        {
            officerSkeletonAnimation.state.SetAnimation(0, "sit-ring", false);
            officerSkeletonAnimation.state.AddAnimation(0, "sit", true, 0);
            yield return new WaitForSeconds(3f);
        }
    }

    public void HandleRespondToPhone()
    {
        answerPhoneTouchTrigger.SetActive(false);
        // Only hides the trigger and notifies listeners; the alert itself starts when StartAlert
        // is called.
        onRespondedToPhone();
    }

    public void StartAlert()
    {
       StartCoroutine(RunStartAlert());
    }

    private IEnumerator RunStartAlert()
    {
        _shouldRunPhoneCall = false;

        foreach (GameObject phoneRingingItem in phoneRingingItems)
        {
            phoneRingingItem.SetActive(false);
        }
        
        AudioService.instance.StopLoop(AudioId.TelephoneRings);

        AudioService.instance.PlayEffect(AudioId.TelephonePickUp);
        this.ExecuteDelayed(1f, () =>
        {
            AudioService.instance.PlayLoop(AudioId.TelephoneTalk);
        });
        // MoveToNode skips the camera's locks, so this move happens even while a popup has input
        // locked.
        cameraController.MoveToNode(phoneCameraNode, 1.0f, () =>
        {
            officerSkeletonAnimation.state.SetAnimation(0, "sit-pick-up", false);
            officerSkeletonAnimation.state.AddAnimation(0, "sit-hop-off", false, 0);
        });

        yield return new WaitForSeconds(4f);
        
        AudioService.instance.StopLoop(AudioId.TelephoneTalk);
        
        AudioService.instance.PlayEffect(AudioId.TelephonePutDown);
        AudioService.instance.PlayLoop(AudioId.StationAlert);
        
        alertSignal.SetActive(true);
        
        cameraController.MoveToNode(cameraController.overviewNode, 1.5f, () =>
        {
            
        });
        // The garage move starts 1.5 s later, when the 1.5 s overview tween is due to end.
        this.ExecuteDelayed(1.5f, () =>
        {
            cameraController.MoveToNode(garageCameraNode, 1.5f, () =>
            {
                
            });
        });
    }
}
