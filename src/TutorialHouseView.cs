/*
 * Tutorial house view. It opens every hidden-object container by calling its touch handler. It
 * rewires the first and second room camera nodes so they link only to each other, up and down. It
 * also plays a scripted intro camera move. The intro locks camera input, waits one frame, then
 * pans for 7 s and zooms to the first room for 3 s. After those 10 s it calls the caller's
 * callback; input is not unlocked here.
 */
using System;
using UnityEngine;

public class TutorialHouseView : HouseView
{
    private const float INTRO_CAMERA_PAN_DURATION = 7f;
    private const float INTRO_CAMERA_ZOOM_DURATION = 3f;
    
    private readonly Vector2 ALERT_HINT_OFFSET = new Vector2(0f, 0f);

    public CameraNode introPanStartNode;
    public CameraNode introPanFinishNode;
    
    public CameraNode firstRoomNode;
    public CameraNode secondRoomNode;

    public HiddenObjectLocationContainer[] hiddenObjectContainers;

    public GameObject alertHintContainer;

    public  event Action<string> onAlertCharacterTouched = characterId => { };

    protected override string sceneToUnload => "Station";
    
    public void OpenHiddenObjectContainers()
    {
        foreach (var container in hiddenObjectContainers)
        {
            container.OnTouch();
        }
    }

    public void SetUpCameraNodeConnections()
    {
        // Existing connections are cleared first, so after this call each room node has exactly
        // one connection, pointing to the other room.
        firstRoomNode.connections.Clear();
        firstRoomNode.connections.Add(new CameraNode.Connection
        {
            direction = CameraNode.Connection.Direction.Up,
            node = secondRoomNode
        });
        
        secondRoomNode.connections.Clear();
        secondRoomNode.connections.Add(new CameraNode.Connection
        {
            direction = CameraNode.Connection.Direction.Down,
            node = firstRoomNode
        });
    }

    public void SetAlertHintActive(bool active)
    {
        alertHintContainer.SetActive(active);
    }
    
    public void RunIntroCameraPan(Action onFinished)
    {
        StartCoroutine(IntroCameraPan(onFinished));
    }

    private System.Collections.IEnumerator IntroCameraPan(Action onFinished)
    {
        cameraController.LockInput();

        // Moves start one frame after the input lock.
        yield return null;
        
        cameraController.MoveToNode(introPanFinishNode, INTRO_CAMERA_PAN_DURATION, () => 
        {
            // empty
        });
        
        // The move callbacks are empty, so timing relies on these waits matching the move
        // durations exactly.
        yield return new WaitForSeconds(INTRO_CAMERA_PAN_DURATION);

        cameraController.MoveToNode(firstRoomNode, INTRO_CAMERA_ZOOM_DURATION, () => 
        {
            // empty
        });
        
        yield return new WaitForSeconds(INTRO_CAMERA_ZOOM_DURATION);

        onFinished();
    }
}
