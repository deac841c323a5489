/*
 * Connects the banner view to a persisted BannerModel, audio, analytics and the screen dispatcher.
 * On registration it loads the model, counts a home screen visit, subscribes to the view's events,
 * and sets the view up with the game start count, the banner flag and whether every purchase
 * package is owned. Closing and skipping both advance the banner index cyclically and clear the
 * show flag. Showing the banner records the current visit count. Each of these three handlers
 * saves the model.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

using DG.Tweening;

using Fabric.Answers;

using LitJson;

/// <summary>
/// Banner mediator.
/// </summary>
public class BannerMediator : EventMediator {

    public BannerModel bannerModel;

    #region Inject

    [Inject]
    public BannerView view { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public UserState userState { get; set; }

	[Inject]
	public Configuration configuration { get; set; }

    #endregion

    #region Main

    public override void OnRegister()
	{
		base.OnRegister();

        this.bannerModel = new BannerModel();
        this.bannerModel.Load();
        // This increment stays in memory until one of the handlers calls Save.
        this.bannerModel.homeScreenVisits++;

        this.view.onMoreApps += OnMoreApps;
        this.view.onShowRateUs += OnShowRateUs;
        this.view.onIAP += OnIAP;
        this.view.onClose += OnClose;
        this.view.onShowBanner += OnShowBanner;
        this.view.onSkipIAPBanner += OnSkipIAPBanner;

        this.view.bannerIndex = this.bannerModel.bannerIndex;
        this.view.Setup(this.userState.gameStarts, this.bannerModel.showBanner, HasBoughtAllIAP());
    }

    /// <summary>
    /// Removes the same handlers added in OnRegister, so the view keeps no references to this
    /// mediator after it is destroyed.
    /// </summary>
    private void OnDestroy()
	{
        this.view.onMoreApps -= OnMoreApps;
        this.view.onShowRateUs -= OnShowRateUs;
        this.view.onIAP -= OnIAP;
        this.view.onClose -= OnClose;
        this.view.onShowBanner -= OnShowBanner;
        this.view.onSkipIAPBanner -= OnSkipIAPBanner;
    }

    private void OnShowBanner()
    {
        this.bannerModel.showBanner = true;
        // Stores the visit count at which the banner appeared; for example, showing it on the
        // fifth home visit gives bannerAt 5.
        this.bannerModel.bannerAt = this.bannerModel.homeScreenVisits;
        this.bannerModel.Save();
    }

    private void OnClose()
    {
        this.audioService.PlayEffect(AudioId.UIButtonClickedStandard);

        // Wraps around the view's banner array: with three banners, index 2 becomes 0.
        this.bannerModel.bannerIndex = (this.bannerModel.bannerIndex + 1) % this.view.banner.Length;
        this.view.bannerIndex = this.bannerModel.bannerIndex;

        this.bannerModel.showBanner = false;
        this.bannerModel.Save();
    }

    /// <summary>
    /// Same as OnClose, but without the click sound.
    /// </summary>
    private void OnSkipIAPBanner()
    {
        this.bannerModel.bannerIndex = (this.bannerModel.bannerIndex + 1) % this.view.banner.Length;
        this.view.bannerIndex = this.bannerModel.bannerIndex;

        this.bannerModel.showBanner = false;
        this.bannerModel.Save();
    }

    private void OnMoreApps()
    {
        this.audioService.PlayEffect(AudioId.UIButtonClickedStandard);

		TrackClickedCrossLinking(AppId.None);
		Application.OpenURL(AppIdUtils.AppStoreURL(AppId.None));
	}

    private void OnIAP()
    {
        this.audioService.PlayEffect(AudioId.UIButtonClickedStandard);

        this.dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId>()
        {
            UIScreenId.Shop
        });
    }

    private void OnShowRateUs()
    {
        this.audioService.PlayEffect(AudioId.UIButtonClickedStandard);

        this.dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId>
        {
            UIScreenId.RateUs
        });

		// Marks the running app version as reviewed as soon as the rate screen is requested.
		ReviewState.appVersionReviewed = Application.version;
	}

    #endregion

    #region Private

    private void TrackClickedCrossLinking(AppId appId)
	{
		Answers.LogCustom("ClickedCrossLinking", new Dictionary<string, object>()
		{
			{ "appIdStr", appId.ToString() },
			{ "appId", (int)appId }
		});
	}

	/// <summary>
	/// Returns true when each configured package is either bought directly or unlocked by a bought
	/// package; with no packages it returns true.
	/// </summary>
	private bool HasBoughtAllIAP()
    {
        bool hasBoughtAll = true;

        // The first pass gathers the packages unlocked by bought bundles, so the second pass can
        // count them as owned.
        List<string> unlockedPackages = new List<string>();

		// Check if IAP is all bought 
		foreach (Configuration.Purchase.Package package in this.configuration.purchases.packages) {
			if (this.userState.purchases.boughtPackages.Contains(package.id)) {
				foreach (string unlockedPackage in package.unlockedPackages) {
					unlockedPackages.Add(unlockedPackage);
				}
			}
		}

		foreach (Configuration.Purchase.Package package in this.configuration.purchases.packages) {
			string packageID = package.id;

			bool boughtThisPackage = this.userState.purchases.boughtPackages.Contains(packageID) || unlockedPackages.Contains(packageID);

			if (!boughtThisPackage) {
				hasBoughtAll = false;
				break;
			}
		}

		return hasBoughtAll;
    }

    #endregion
}
