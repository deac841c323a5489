/*
 * Draws the shop popup: it slides the content in from below on Show and back out on Hide, and
 * fills each package view from the data entry matching its id. It turns package clicks, restore
 * and close into events for its mediator, and a buy passes through a parent gate first. After a
 * purchase, SwitchScene unloads the current scene and then loads Station additively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DranoZa;

public class ShopView : UIScreenView
{
  private const float UI_TRANSITION_DURATION = 0.75f;

  public GameObject content;
  public IAPPackageView[] packageViews;
  public GameObject restoreButton;
  public GameObject error;
  public FSGateView parentGate;

  public event Action<string> onBuyPack = (string a) => { };
  public event Action onRestorePurchases = () => { };
  public event Action onClose = () => { };

  public void Init()
  {
    // Init runs at registration and again on every Show, so the restore button and error panel are
    // reset to hidden each time.
    restoreButton.gameObject.SetActive(false);
    error.gameObject.SetActive(false);

    foreach (var packageView in packageViews)
    {
      packageView.onPurchase += OnBuyPackage;
    }
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();

    foreach (var packageView in packageViews)
    {
      packageView.onPurchase -= OnBuyPackage;
    }
  }

  public void SetUpPackages(List<IAPPackageData> packageData)
  {
    foreach (IAPPackageView packageView in packageViews)
    {
      var matchingPackages = packageData.FindAll((obj) =>
      {
        return obj.id == packageView.id;
      });

      // A view with no matching id, or with duplicate entries, is logged and left as it was.
      if (matchingPackages.Count != 1)
      {
        Debug.LogErrorFormat("[IAPPopupView] Failed to find configuration for view id={0}", packageView.id);
        continue;
      }

      packageView.SetUp(matchingPackages[0]);
    }
  }

  public void OnBuyPackage(string id)
  {
    Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
    // onBuyPack is raised only from the callback handed to the gate, never directly on click.
    parentGate.Show(() =>
    {
      Debug.LogFormat("[IAPPopupView] Purchase package={0}", id);
      onBuyPack(id);
    }, null, null);
  }

  public override void Show()
  {
    Init();
    content.SetActive(true);
    // From() makes the tween start one screen height below and end at the current position;
    // base.Show raises onShown only when the tween ends.
    content.transform.DOMoveY(content.transform.position.y - Screen.height, UI_TRANSITION_DURATION)
        .From()
        .SetEase(Ease.OutBack)
        .OnComplete(() =>
        {
          base.Show();
        });
  }

  public override void Hide()
  {
    // Saved so the slid-down content is put back in place after hiding, ready for the next Show.
    Vector3 pos = content.transform.position;
    content.transform.DOMoveY(content.transform.position.y - Screen.height, UI_TRANSITION_DURATION)
        .SetEase(Ease.InBack)
        .OnComplete(() =>
        {
          base.Hide();
          content.transform.position = pos;
          content.gameObject.SetActive(false);
        });
  }

  public void Close()
  {
    onClose();
  }

  public void SwitchScene(string currentScene)
  {
    content.SetActive(false);
    StartCoroutine(SwitchToHouseScene(currentScene));
  }

  private IEnumerator SwitchToHouseScene(string currentScene)
  {
    var sceneChange = SceneManager.UnloadSceneAsync(currentScene);
    // Station is loaded only after the unload has finished, and looping sounds are stopped in
    // between.
    while (!sceneChange.isDone)
    {
      yield return null;
    }

    Singleton.Get<AudioService>().StopAllLoops();
    SceneManager.LoadSceneAsync("Station", LoadSceneMode.Additive);
  }

  public void Restore()
  {
    onRestorePurchases();
  }

  public void OnRestoreSuccess()
  {
    restoreButton.SetActive(false);
    Init();
  }

  public void OnPurchaseFail()
  {
    error.gameObject.SetActive(true);
    restoreButton.SetActive(false);
  }

  public void CloseError()
  {
    error.gameObject.SetActive(false);
  }
}
