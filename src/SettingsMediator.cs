/*
 * Show fills both switches from the saved profile and registers the back-button action, Hide
 * removes it, and OnHidden asks for Home once hiding has finished. Each switch handler flips the
 * profile flag and the audio service's flag together and then dispatches SAVE_USER_STATE. That
 * keeps the profile, the playback and the display in step.
 */
using System.Collections.Generic;

/// <summary>
/// Switches music and sound on and off, saves the choice in the profile and goes back to Home on
/// close.
/// </summary>
public class SettingsMediator : UIScreenMediator
{
    /// <summary>
    /// Show adds and Hide removes the back-button action under this same key.
    /// </summary>
    private const string BACK_BUTTON_ACTION_ID = "settings";

    [Inject]
    public SettingsView settingsView { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    public override UIScreenView uiScreenView { get; set; }
    public override UIScreenId screenId => UIScreenId.Settings;
    protected override UIScreenView view => settingsView;

    public override void OnRegister()
    {
        base.OnRegister();

        settingsView.musicToggle.onClicked += OnMusic;
        settingsView.soundToggle.onClicked += OnSound;
        settingsView.onClose += OnClose;
    }

    protected override void OnDestroy()
    {
        // Handlers come off before base.OnDestroy, so the view's events stop calling into this
        // mediator.
        settingsView.musicToggle.onClicked -= OnMusic;
        settingsView.soundToggle.onClicked -= OnSound;
        settingsView.onClose -= OnClose;

        base.OnDestroy();
    }

    protected override void Show()
    {
        settingsView.musicToggle.Set(userState.musicActive);
        settingsView.soundToggle.Set(userState.sfxActive);
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, OnClose);
        base.Show();
    }

    protected override void Hide()
    {
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        base.Hide();
    }

    protected override void OnHidden()
    {
        base.OnHidden();
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> { UIScreenId.Home });
    }

    private void OnMusic()
    {
        if (!acceptingInput) { return; }
        // The chained assignment sends the flipped value to both places; for example, musicActive
        // true becomes false in the profile and in the audio service.
        audioService.musicActive = userState.musicActive = !userState.musicActive;
        settingsView.musicToggle.Set(userState.musicActive);
        // The switch stops the music; switched on, Home's music starts again.
        audioService.PlayMusic(AudioId.BackgroundMusicMain);
        // Each switch saves at once, instead of when the screen closes.
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
    }

    private void OnSound()
    {
        if (!acceptingInput) { return; }
        audioService.effectsActive = userState.sfxActive = !userState.sfxActive;
        settingsView.soundToggle.Set(userState.sfxActive);
        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
    }

    private void OnClose()
    {
        if (!acceptingInput) { return; }
        // The click sound plays before Hide, and OnHidden then sends the Home request once the
        // screen is hidden.
        audioService.PlayEffect(AudioId.UIButtonClickedStandard);
        Hide();
    }
}
