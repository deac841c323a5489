/*
 * Connects the more-apps panel to the app. It subscribes to the view's events before calling
 * Setup. While the panel is shown, the panel's Hide serves as the back-button action, and closing
 * removes it. Choosing an app logs a ClickedCrossLinking custom event and then opens that app's
 * store URL; the overview choice uses AppId.None for both.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Fabric.Answers;
using System.Collections.Generic;

public class MoreAppsMediator : Mediator
{
    private const string BACK_BUTTON_ACTION_ID_MOREAPPS = "moreapps";

    [Inject]
    public MoreAppsView view { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();

        view.onApp += OnAppIconSelected;
        view.onAppOverview += OnAppOverview;
        view.onClose += OnClose;
        view.onShow += OnShow;

        view.Setup();
    }

    void OnDestroy()
    {
        view.onApp -= OnAppIconSelected;
        view.onAppOverview -= OnAppOverview;
        view.onClose -= OnClose;
        view.onShow -= OnShow;
    }

    void OnShow()
    {
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID_MOREAPPS, view.Hide);
    }

    private void OnClose()
    {
        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID_MOREAPPS);
    }

    private void OnAppIconSelected(AppId appId)
    {
        TrackClickedCrossLinking(appId);

        Application.OpenURL(AppIdUtils.AppStoreURL(appId));
    }

    private void OnAppOverview()
    {
        TrackClickedCrossLinking(AppId.None);

        Application.OpenURL(AppIdUtils.AppStoreURL(AppId.None));
    }

    private void TrackClickedCrossLinking(AppId appId)
    {
        var eventName = "ClickedCrossLinking";
        var dict = new Dictionary<string, object>();
        // Logs the enum as its name and as its numeric value.
        dict.Add("appIdStr", appId.ToString());
        dict.Add("appId", (int)appId);
        Answers.LogCustom(eventName, dict);
    }
}
