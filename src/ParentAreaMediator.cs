/*
 * Mediates the parent area screen. It wires each view event to a handler on register, unwires them
 * on destroy, and calls Setup only after every subscription exists. Handlers open external links,
 * show sub-panels held by the view, or dispatch UI_SCREENS_SHOW for another screen. While the
 * screen is shown, the back button takes the same close path as the close button, and once the
 * screen is hidden the home screen is requested.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using Fabric.Answers;

public class ParentAreaMediator : UIScreenMediator
{
    private const string BACK_BUTTON_ACTION_ID = "parentarea";

    private const string NEWSLETTER_URL = "http://www.studio.example";
    private const string TEAM_URL = "http://www.studio.example/team/";
    private const string FACEBOOK_URL = "https://www.facebook.com/examplestudio";
    private const string TWITTER_URL = "https://twitter.com/examplestudio";
    private const string YOUTUBE_URL = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";

    public override UIScreenView uiScreenView { get; set; }

    override public UIScreenId screenId { get { return UIScreenId.ParentArea; } }

    protected override UIScreenView view { get { return parentAreaView; } }

    [Inject]
    public ParentAreaView parentAreaView { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        parentAreaView.onClose += OnClose;
        parentAreaView.onApp += OnAppIconSelected;
        parentAreaView.onShowRateUs += OnShowRateUs;
        parentAreaView.onMoreApps += OnMoreApps;
        parentAreaView.onNewsletter += OnNewsletter;
        parentAreaView.onTeam += OnTeam;
        parentAreaView.onTeamSite += OnTeamSite;
        parentAreaView.onFacebook += OnFacebook;
        parentAreaView.onTwitter += OnTwitter;
        parentAreaView.onYoutube += OnYoutube;

        parentAreaView.Setup();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        parentAreaView.onClose -= OnClose;
        parentAreaView.onApp -= OnAppIconSelected;
        parentAreaView.onShowRateUs -= OnShowRateUs;
        parentAreaView.onMoreApps -= OnMoreApps;
        parentAreaView.onNewsletter -= OnNewsletter;
        parentAreaView.onTeam -= OnTeam;
        parentAreaView.onTeamSite -= OnTeamSite;
        parentAreaView.onFacebook -= OnFacebook;
        parentAreaView.onTwitter -= OnTwitter;
        parentAreaView.onYoutube -= OnYoutube;
    }

    protected override void Show()
    {
        // Registers the back-button action before the base show runs; Hide removes it under the
        // same id, so it exists only while the screen is up.
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, OnClose);
        base.Show();
    }

    protected override void Hide()
    {
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
        base.Hide();
    }

    override protected void OnHidden()
    {
        base.OnHidden();

        // Requests the home screen only after hiding has finished, passing a one-element list of
        // screen ids.
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId>(new UIScreenId[]{ UIScreenId.Home }));
    }

    private void OnClose()
    {
        // A close from either the button or the back key is ignored while acceptingInput is false.
        if (acceptingInput)
        {
            Hide();
        }
    }

    private void OnAppIconSelected(AppId appId)
    {
        // Logs a ClickedCrossLinking event with the app's name and number before opening its store
        // URL.
        TrackClickedCrossLinking(appId);

        Application.OpenURL(AppIdUtils.AppStoreURL(appId));
    }

    private void TrackClickedCrossLinking(AppId appId)
    {
        var eventName = "ClickedCrossLinking";
        var dict = new Dictionary<string, object>();
        dict.Add("appIdStr", appId.ToString());
        dict.Add("appId", (int)appId);
        Answers.LogCustom(eventName, dict);
    }

    private void OnMoreApps()
    {
        parentAreaView.moreAppsScreen.Show();
    }

    private void OnNewsletter()
    {
        Application.OpenURL(NEWSLETTER_URL);
    }

    private void OnTeam()
    {
        parentAreaView.treamScreen.Show();
    }

    private void OnTeamSite()
    {
        Application.OpenURL(TEAM_URL);
    }

    private void OnFacebook()
    {
        Application.OpenURL(FACEBOOK_URL);
    }

    private void OnYoutube()
    {
        Application.OpenURL(YOUTUBE_URL);
    }

    private void OnTwitter()
    {
        Application.OpenURL(TWITTER_URL);
    }

    private void OnShowRateUs()
    {
        // Requests the rate-us screen and records the running app version as reviewed at the same
        // moment.
        dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId>(new UIScreenId[]{ UIScreenId.RateUs }));
        ReviewState.appVersionReviewed = Application.version;
    }
}
