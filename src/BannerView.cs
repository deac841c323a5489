/*
 * Decides on each Setup call whether to show one of the configured banners, and turns its buttons
 * into events for listeners. A banner is picked every fifth game start or when already active,
 * then shown. Each button handler raises its event and closes the banner; the more-apps path and
 * ShowGateAndContinueWith go through parentGate first.
 */
using UnityEngine;
using DG.Tweening;
using System;
using DranoZa;
using strange.extensions.mediation.impl;

public class BannerView : View {

	private static int GAMESTARTS_FOR_APPS_POPUP = 5;

	/// <summary>
	/// Empty delegates let every event be raised with no subscribers attached.
	/// </summary>
	public event Action onMoreApps = delegate {};
	public event Action onShowRateUs = delegate {};
	public event Action onIAP = delegate {};
	public event Action onClose = delegate {};
    public event Action onShowBanner = delegate {};
    public event Action onSkipIAPBanner = delegate { };

    public Banner[] banner;


    [HideInInspector]
    public int bannerIndex;
    public FSGateView parentGate;

    private Banner activeBanner;

    public AppId appId;

    public void Setup(int gameStarts, bool alreadyActive, bool hasBoughtAllIAP) {
		CheckPopups(gameStarts, alreadyActive, hasBoughtAllIAP);
        if (activeBanner != null)
        {
            activeBanner.Show(alreadyActive);
            onShowBanner();
        }
    }

	private void CheckPopups(int gameStarts, bool alreadyActive, bool hasBoughtAllIAP) {
        // Cleared first so a banner picked by an earlier call is not reused.
        activeBanner = null;

        // Example: gameStarts 10 gives 10 % 5 == 0, so banner[bannerIndex] is picked; 7 picks
        // nothing unless alreadyActive is true.
        if ((gameStarts % GAMESTARTS_FOR_APPS_POPUP == 0) || alreadyActive) {
            activeBanner = banner[bannerIndex];
            // A banner marked checkForIAP is dropped once all purchases are owned, and
            // onSkipIAPBanner reports that.
            if (activeBanner.checkForIAP) {
                if (hasBoughtAllIAP) {
                    activeBanner = null;
                    onSkipIAPBanner();
                }
            }
        }
    }

    public void Close()
    {
        onClose();
        activeBanner.Hide();
    }

    public void OnMoreApps()
    {
        // Whichever of the three gate callbacks runs, the banner closes; only the first also
        // raises onMoreApps.
        parentGate.Show(() =>
        {
            onMoreApps();
            Close();
        }, 
        () => { Close(); },
        () => { Close(); });
    }

	public void OnRateUS() {
		onShowRateUs();
		Close();
    }

	public void OnIAP() {
		onIAP();
		Close();
	}

    public void ShowGateAndContinueWith(Action continueAction)
    {
        parentGate.Show(() =>
        {
            continueAction();
            Close();
        },
        () => { Close(); },
        () => { Close(); });
    }

}
