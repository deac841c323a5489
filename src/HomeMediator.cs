/*
 * Drives the home screen. On register it hooks the view's button events, hides the transition
 * overlay, records the first home visit, starts the main music, binds the back button to leaving
 * the app and may open the rating prompt. Each button handler checks the input gate and plays a
 * click. It then either opens another screen and hides this one, or stores a continueAction in
 * UIState and dispatches UI_TRANSITION_SHOW. OnDestroy undoes every subscription and the
 * back-button binding, so the two must stay paired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HomeMediator : UIScreenMediator
{
	private const string BACK_BUTTON_ACTION_ID = "home";

	[Inject]
	public HomeView homeView { get; set; }
	
	[Inject]
	public UserState userState { get; set; }
	
	[Inject]
	public AudioService audioService { get; set; }

	[Inject]
	public UIState uiState { get; set; }

	[Inject]
	public Localization localization { get; set; }

	[Inject]
	public Purchase purchase { get; set; }

	[Inject]
	public Configuration configuration { get; set; }

	[Inject]
	public ConfigService configService { get; set; }

	/// <summary>
	/// Local input gate: cleared when a transition is started and set again by OnRegister or
	/// OnShown.
	/// </summary>
	bool _acceptingInput;

	/// <summary>
	/// Input counts as accepted only when both the base screen's gate and the local flag allow it.
	/// </summary>
	public override bool acceptingInput
	{
		get { return base.acceptingInput && _acceptingInput; }
	}
	
	public override UIScreenId screenId
	{
		get { return UIScreenId.Home; }
	}

	public override UIScreenView uiScreenView { get; set; }
    protected override UIScreenView view { get { return homeView; } }

	public override void OnRegister ()
	{
		base.OnRegister ();

		uiState.currentScene = "04_Home";
		
		homeView.onOpenRewards += OnOpenRewards;
		homeView.onOpenIAP += OnOpenIAP;
		homeView.onStart += OnStart;
		homeView.onParentArea += OnParentArea;
		homeView.onToggleContentLocked += OnToggleContentLocked;
		homeView.onSettings += OnSettings;
		homeView.onDebugUITransitionAndContinueWith += HandleDebugUITransitionAndContinueWith;
		
		uiState.currentScene = "04_Home";
        dispatcher.Dispatch(EventId.UI_TRANSITION_HIDE);

		// The lock check runs before the marker is added, so only the first home visit shows the
		// tutorial-locked items.
		homeView.SetTutorialLockedItems(!userState.HasProgressMarker("prhmvst"));

		if (!userState.HasProgressMarker("prhmvst"))
		{
			userState.AddProgressMarker("prhmvst");
			// A save is dispatched only when the marker is newly added, not on later visits.
			dispatcher.Dispatch(EventId.SAVE_USER_STATE);
		}

		audioService.PlayMusic(AudioId.BackgroundMusicMain);

		uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, homeView.LeaveApplication);

		_acceptingInput = true;

        _state = State.Shown;

		showPrompt();
	}

	protected override void OnDestroy ()
	{
		homeView.onOpenRewards -= OnOpenRewards;
		homeView.onOpenIAP -= OnOpenIAP;
		homeView.onStart -= OnStart;
		homeView.onParentArea -= OnParentArea;
		homeView.onToggleContentLocked -= OnToggleContentLocked;
		homeView.onSettings -= OnSettings;
		homeView.onDebugUITransitionAndContinueWith -= HandleDebugUITransitionAndContinueWith;
		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);

		hidePrompt();

		base.OnDestroy ();
	}

	protected override void OnShown()
	{
		base.OnShown ();
		_acceptingInput = true;
	}

	void OnOpenRewards()
	{
		if (!acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);
		dispatcher.Dispatch(EventId.OPEN_COLLECTION_POPUP);
		Hide();
	}

	void OnOpenIAP()
	{
        if (!acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> {UIScreenId.Shop});
        Hide();
	}

    void OnParentArea()
	{
		if (!acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);
		Hide();
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> {UIScreenId.ParentArea});
	}

	void OnStart()
	{
		// This handler checks only the local flag, not base.acceptingInput.
		if (!_acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);

		// Clearing the flag blocks a second start or debug transition until OnShown or OnRegister
		// sets it again.
		_acceptingInput = false;

        // With the "tuts0f" marker present the Station scene is the target, otherwise
        // TutorialStation.
        var targetScene = userState.progressMarker.Contains("tuts0f")
            ? "Station"
            : "TutorialStation";

		// The scene switch is only stored here; this class never calls continueAction itself.
		uiState.continueAction = () => homeView.SwitchToScene(targetScene);
        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
	}

	void OnSettings()
	{
		if (!acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);
		Hide();
		dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> {UIScreenId.Settings});
	}

	/// <summary>
	/// The rating prompt that InitUserCommand asks for (recording this version in ReviewState) is
	/// asked before the persistent UI has loaded, so Home shows it.
	/// </summary>
	void showPrompt()
	{
		// The prompt opens only when the version recorded in ReviewState equals the running
		// Application.version.
		if (ReviewState.appVersionReviewed == Application.version)
		{
			dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> {UIScreenId.RateUs});
		}
	}

	void hidePrompt()
	{
		// The hide is dispatched on every destroy, whether or not the prompt was opened.
		dispatcher.Dispatch(EventId.UI_SCREENS_HIDE, new List<UIScreenId> {UIScreenId.RateUs});
	}

	/// <summary>
	/// Debug path that runs an arbitrary callback as the continueAction in place of a scene switch,
	/// with the same gate and flag handling as OnStart.
	/// </summary>
	void HandleDebugUITransitionAndContinueWith(System.Action callback)
    {
		if (!_acceptingInput) { return; }
		audioService.PlayEffect(AudioId.UIButtonClickedStandard);
		_acceptingInput = false;
        uiState.continueAction = callback;
        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }

	void OnToggleContentLocked()
	{
		// Toggles between two debug states, chosen by whether package "valueRooms02" is among the
		// bought packages.
		var boughtPackages = userState.purchases.boughtPackages;
		var unlockedItems = userState.purchases.unlockedIds;

		if (boughtPackages.Contains("valueRooms02"))
		{
            Debug.Log("DEBUG: CLEARING PURCHASES");
			boughtPackages.Clear();
			unlockedItems.Clear();
			// After the lists are emptied, hiddenObject is rebuilt from the config service.
			configuration.hiddenObject = Configuration.HiddenObject.FromConfigService(configService);
		}
		else
		{
			Debug.Log("DEBUG: UNLOCKING ALL CONTENT");

			// Find returns null if no configured package has that id.
			purchase.packageToAdd = configuration.purchases.packages.Find(obj => obj.id == "valueRooms02");
			dispatcher.Dispatch(EventId.PURCHASE_ADD_PACKAGE);
		}

		// Dispatched in both branches, after the purchase lists have changed.
		dispatcher.Dispatch(EventId.PURCHASE_UNLOCK_PURCHASES);

		// Ends by starting the game exactly as the Start button does.
		OnStart();
	} 
}
