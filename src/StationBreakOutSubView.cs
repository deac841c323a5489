/*
 * Plays the jail break-out scene. It locks camera input, pans to the overview, then shakes the
 * camera with an explosion, swaps the intact jails for exploded ones, and starts the alarm.
 * onFinished runs about 8 s after Run.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class StationBreakOutSubView : MonoBehaviour {
    public CameraControllerHouseView cameraController;
    public GameObject[] explosionItems;
     public GameObject[] jailsNormal;
    public GameObject[] jailsExploded;
    public GameObject alertSignal;

    public void Run(Action onFinished)
    {
        StartCoroutine(RunAnimation(onFinished));
    }

    private IEnumerator RunAnimation(Action onFinished)
    {
        // This class makes no matching UnlockInput call, so input stays locked after onFinished.
        cameraController.LockInput();
        
        cameraController.MoveToNode(cameraController.overviewNode, 1.0f, () => { });

        yield return new WaitForSeconds(2f);
            
        AudioService.instance.PlayEffect(AudioId.Explosion);
        // The 2 s shake overlaps the jail swap 1 s later.
        cameraController.mainCamera.transform.DOShakePosition(2f, 1f, 10, 90, false, true);

        foreach (GameObject item in explosionItems)
        {
            item.SetActive(true);
        }
        
        yield return new WaitForSeconds(1f);

        foreach (GameObject item in jailsNormal)
        {
            item.SetActive(false);
        }
        
        foreach (GameObject item in jailsExploded)
        {
            item.SetActive(true);
        }
        
        yield return new WaitForSeconds(2f);
        
        AudioService.instance.PlayLoop(AudioId.StationAlert);
        alertSignal.SetActive(true);

        yield return new WaitForSeconds(3f);

        onFinished();
    }
}
