using System;
using System.Collections.Generic;
using DorteTro.Shared.Extensions;

/// <summary>
/// Runs the burglar search: hides the mission's crook and more of the gang, one per icon of the
/// count, in a mansion of every floor the scene has room for. Each spotted burglar goes to jail
/// with his loot; once all are caught, the last celebration leads back to the station.
/// </summary>
public class SpotTheBurglarMediator : SOLLENEXBaseMediator
{
    private const string BACK_BUTTON_ACTION_ID = "SpotTheBurglar";

    [Inject]
    public SpotTheBurglarView spotTheBurglarView { get; set; }

    public override SOLLENEXBaseView sollenexBaseView { get; set; }
    protected override SOLLENEXBaseView view { get { return spotTheBurglarView; } }

    [Inject]
    public Mission mission { get; set; }

    [Inject]
    public UserState userState { get; set; }

    private int _amountBurglars;
    private int _amountSpotted;

    public override void OnRegister()
    {
        base.OnRegister();

        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, view.HandleExitButtonPressed);
        spotTheBurglarView.onBurglarSpotted += HandleBurglarSpotted;

        if (mission.selectedMissionGangster == CharacterId.None) mission.selectedMissionGangster = CharacterId.Guy;
        var crooks = new List<CharacterId>(CharacterIdExtensions.GANGSTERS);
        crooks.Remove(mission.selectedMissionGangster);
        crooks.Shuffle();
        crooks.Insert(0, mission.selectedMissionGangster);
        _amountBurglars = Math.Min(crooks.Count, spotTheBurglarView.burglersToCatchUI.Length);

        spotTheBurglarView.SetUp(spotTheBurglarView.roofPosition.Count, crooks.GetRange(0, _amountBurglars));
        spotTheBurglarView.UpdateUI(_amountBurglars, 0);

        audioService.PlayMusic(AudioId.BackgroundMusicAction);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        spotTheBurglarView.onBurglarSpotted -= HandleBurglarSpotted;
    }

    private void HandleBurglarSpotted(BurglarHidingSpot hidingSpot)
    {
        _amountSpotted++;
        bool allSpotted = _amountSpotted >= _amountBurglars;
        if (allSpotted)
        {
            _acceptingInput = false;
        }

        audioService.PlayEffect(AudioId.SpotTheBurglarArrest);
        CharacterId crook = hidingSpot.gangsterData.characterId;
        mission.AddRecentGangster(crook);
        userState.AddLoot(crook.GetLootTypeId());
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);

        spotTheBurglarView.UpdateUI(_amountBurglars - _amountSpotted, _amountSpotted);
        spotTheBurglarView.RunCatchAnimation(hidingSpot, () =>
        {
            if (allSpotted)
            {
                ReturnToStation();
            }
            else
            {
                spotTheBurglarView.HideBurglarCatchAnimation();
            }
        });
    }
}
