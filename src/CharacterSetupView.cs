/*
 * Reads the room id from the required RoomId component before View's own Awake runs, and forwards
 * skin data to the Spine controller.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

[RequireComponent(typeof(RoomId))]
public class CharacterSetupView : View
{
    public CharacterSpineController spineController;
    public string roomId { get; private set; }

    protected override void Awake()
    {
        roomId = GetComponent<RoomId>().id;
        base.Awake();
    }

    public void SetSkin(CharacterSkinData data)
    {
        spineController.SetSkin(data);
    }
}
