/*
 * Runs the shop popup: it registers purchase callbacks with the purchase service, asks for
 * purchase initialisation, wires the view's buy, restore and close events, and fills the view with
 * each configured package's price and bought state. A buy or restore goes to the purchase service
 * with success, fail and cancel callbacks. A success records the package, refreshes the list and
 * starts the full-screen transition, whose continueAction hides the shop and switches scene.
 * _acceptingInput blocks clicks between a buy request and the store's answer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopMediator : UIScreenMediator
{
  [Inject] public ShopView iapView { get; set; }
  [Inject] public PurchaseService purchaseService { get; set; }
  [Inject] public Purchase purchase { get; set; }
  [Inject] public ConfigService configService { get; set; }
  [Inject] public Configuration configuration { get; set; }
  [Inject] public UIState uiState { get; set; }
  [Inject] public UserState userState { get; set; }
  [Inject] public AudioService audioService { get; set; }

  private const string BACK_BUTTON_ACTION_ID = "shop";

  public override UIScreenId screenId => UIScreenId.Shop;
  public override UIScreenView uiScreenView { get; set; }
  protected override UIScreenView view => iapView;

  /// <summary>
  /// Starts false and is set true by Show, OnCancel, OnPurchaseFail or OnRestoreFail; a buy clears
  /// it until the store answers.
  /// </summary>
  private bool _acceptingInput = false;

  public override void OnRegister()
  {
    base.OnRegister();

    // Set before INIT_PURCHASES is dispatched, so the callbacks are already registered whatever
    // that event sets off.
    purchaseService.SetCallbacks(OnPurchaseInit, OnPurchaseFail, OnCancel);
    dispatcher.Dispatch(EventId.INIT_PURCHASES);

    iapView.Init();
    iapView.onBuyPack += OnBuyPack;
    iapView.onRestorePurchases += OnRestore;
    iapView.onClose += OnClose;

    // Runs once here and again after each purchase the store reports, through UpdatePurchaseModel.
    UpdatePackages();
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    iapView.onBuyPack -= OnBuyPack;
    iapView.onRestorePurchases -= OnRestore;
    iapView.onClose -= OnClose;
  }

  private void OnClose()
  {
    // Runs before the input check, so the back button action is removed even when the close itself
    // is ignored.
    uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
    Debug.LogWarning("close");
    if (!_acceptingInput)
    {
      return;
    }

    audioService.PlayEffect(AudioId.UIButtonClickedStandard);
    dispatcher.Dispatch(
      EventId.UI_SCREENS_HIDE,
      new List<UIScreenId>() { UIScreenId.Shop }
    );

    Debug.Log("uiState.currentScene: " + uiState.currentScene);
    // Only the home scene gets its Home screen shown again; elsewhere, hiding the shop is the
    // whole close.
    if (uiState.currentScene == "04_Home")
    {
      dispatcher.Dispatch(
        EventId.UI_SCREENS_SHOW,
        new List<UIScreenId>() { UIScreenId.Home }
      );  
    }
  }

  /// <summary>
  /// Counts the shop as an open popup, lets the back button close it and gives input back.
  /// </summary>
  protected override void Show()
  {
    uiState.AddActivePopup();
    uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, OnClose);
    _acceptingInput = true;
    base.Show();
  }

  protected override void Hide()
  {
    uiState.RemoveActivePopup();
    base.Hide();
  }

  /// <summary>
  /// Makes two passes over the configured packages. The first gathers every id unlocked by a bought
  /// package, and the second marks each package purchased if it was bought itself or unlocked.
  /// Example: if bought package A lists B in unlockedPackages, both A and B are sent as purchased,
  /// while an unbought C is not.
  /// </summary>
  private void UpdatePackages()
  {
    List<IAPPackageData> packageData = new List<IAPPackageData>();

    List<string> unlockedPackages = new List<string>();
    foreach (var item in configuration.purchases.packages)
    {
      if (userState.purchases.boughtPackages.Contains(item.id))
      {
        foreach (var package in item.unlockedPackages)
        {
          unlockedPackages.Add(package);
        }
      }
    }

    foreach (var item in configuration.purchases.packages)
    {
      string packageId = item.id;
      string price = purchaseService.GetPrice(item.id);
      bool purchased = userState.purchases.boughtPackages.Contains(packageId) ||
                           unlockedPackages.Contains(packageId);

      packageData.Add(new IAPPackageData()
      {
        id = packageId,
        price = price,
        purchased = purchased
      });
    }

    iapView.SetUpPackages(packageData);
  }

  private void OnBuyPack(string id)
  {
    if (!_acceptingInput)
    {
      return;
    }

    // Cleared before the store call so a second click cannot start another purchase; OnCancel or
    // OnPurchaseFail set it back.
    _acceptingInput = false;
    audioService.PlayEffect(AudioId.UIButtonClickedStandard);
    purchaseService.BuyProductID(
        id,
        OnPurchaseSuccess,
        OnPurchaseFail,
        OnCancel
    );
  }

  private void OnCancel()
  {
    _acceptingInput = true;
  }

  private void OnPurchaseInit(string productID)
  {
    Debug.Log($"OnPurchaseInit {productID}");
    UpdatePurchaseModel(productID);
  }

  private void OnPurchaseSuccess(string productID)
  {
    Debug.Log($"OnPurchaseSuccess {productID}");
    UpdatePurchaseModel(productID);
    // The transition mediator runs this action once the transition has finished covering the
    // screen, so the shop is hidden and the scene swapped out of sight.
    uiState.continueAction = () =>
     {
       dispatcher.Dispatch(EventId.UI_SCREENS_HIDE,
         new List<UIScreenId>() { UIScreenId.Shop }
       );

       iapView.SwitchScene(uiState.currentScene);
     };

    dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
  }

  private void UpdatePurchaseModel(string productID)
  {
    var purchasePackages = configService.GetPurchasePackages().FindAll((item) =>
    {
      return item.id == productID;
    });
    // With zero or several matching packages nothing is recorded, but the list is still refreshed
    // and the restore button still hidden.
    if (purchasePackages.Count == 1)
    {
      // Set before the two events are dispatched, since neither dispatch carries a payload of its
      // own.
      purchase.packageToAdd = purchasePackages[0];
      dispatcher.Dispatch(EventId.PURCHASE_ADD_PACKAGE);
      dispatcher.Dispatch(EventId.PURCHASE_UNLOCK_PURCHASES);
    }
    UpdatePackages();
    iapView.restoreButton.gameObject.SetActive(false);
  }

  private void OnPurchaseFail()
  {
    iapView.OnPurchaseFail();
    _acceptingInput = true;
  }

  private void OnRestore()
  {
    if (!_acceptingInput)
    {
      return;
    }

    audioService.PlayEffect(AudioId.UIButtonClickedStandard);
    // A restore success reuses OnPurchaseSuccess, so it takes the same record-and-transition path
    // as a buy.
    purchaseService.RestorePurchases(OnPurchaseSuccess, OnRestoreFail, OnCancel);
  }

  private void OnRestoreFail()
  {
    iapView.OnPurchaseFail();
    _acceptingInput = true;
  }
}
