/*
 * Keeps a room's staff character dressed according to configuration and user state. The skin is
 * applied once on registration and again whenever the staff-skin update event is dispatched.
 * SetSkin looks up the view's room among the configured rooms, takes the helmet from the user's
 * collection for that room and the uniform from localization, and hands the combined data to the
 * view.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;

/*
 * Initializes the staff based on the room state
 * 
 */
public class CharacterSetupMediator : EventMediator
{
    [Inject]
    public CharacterSetupView view { get; set; }
    
    [Inject]
    public ConfigService configurationService { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Localization localization { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        
        // The matching RemoveListener in OnDestroy keeps a destroyed mediator from reacting to
        // later skin updates.
        dispatcher.AddListener(EventId.HOUSE_UPDATE_STAFF_SKIN, OnUpdateSkin);
        
        // Set initial skin
        SetSkin();
    }

    void OnDestroy() 
    {
        dispatcher.RemoveListener(EventId.HOUSE_UPDATE_STAFF_SKIN, OnUpdateSkin);
    }

    private void OnUpdateSkin(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload) 
    {
        SetSkin();
    }
    
    private void SetSkin()
    {
        var rooms = configurationService.GetRooms();
        if (rooms.ContainsKey(view.roomId))
        {
            RoomData roomData = rooms[view.roomId];
            CharacterHelmetId characterHelmetId = CharacterHelmetId.Default;
            // Only a single exact match sets the helmet. Zero or several collections with this
            // room id leave the Default helmet.
            List<UserState.Collection> helmets = userState.collections.FindAll((obj) => obj.id == view.roomId);
            if (helmets.Count == 1)
            {
                characterHelmetId = helmets[0].GetHelmetId();
            }

            view.SetSkin(new CharacterSkinData
            {
                uniform = localization.uniformId,
                helmet = characterHelmetId,
                id = roomData.characterId,
                job = roomData.characterJob
            });
            // The placeholders run opposite to the argument order: {1} is the character and {0} is
            // the room.
            UnityEngine.Debug.LogFormat("[CharacterSetupMediator::SetSkin] Setting character={1} for roomId={0}",
                view.roomId, roomData.characterId);
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("[CharacterSetupMediator::SetSkin] Failed to setup character skin for roomId={0}",
                view.roomId);
        }
    }
}
