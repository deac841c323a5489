using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the configured packages through the store. Results go to the callbacks last given with
/// SetCallbacks, BuyProductID or RestorePurchases: owned packages found at initialisation and
/// restored or bought packages to the success callback, errors to the fail callback, a cancelled
/// purchase and the end of initialisation to the cancel callback.
/// </summary>
public class PurchaseService : IStoreListener
{
    private IStoreController _controller;
    private bool _initializing;
    private readonly Dictionary<string, string> _storeIdsByPackage = new Dictionary<string, string>();

    private Action<string> _onSuccess = (id) => { };
    private Action _onFail = () => { };
    private Action _onCancel = () => { };

    public void Init(List<IAPStorePackageData> packages)
    {
        // The shop asks again each time it opens; the store is set up only once.
        if (_controller != null || _initializing)
        {
            return;
        }

        _initializing = true;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var package in packages)
        {
            _storeIdsByPackage[package.id] = package.storeId;
            builder.AddProduct(package.storeId, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void SetCallbacks(Action<string> onSuccess, Action onFail, Action onCancel)
    {
        _onSuccess = onSuccess;
        _onFail = onFail;
        _onCancel = onCancel;
    }

    /// <summary>
    /// The store's price text, or empty while the store is not ready.
    /// </summary>
    public string GetPrice(string packageId)
    {
        var product = GetProduct(packageId);
        return product != null ? product.metadata.localizedPriceString : string.Empty;
    }

    public void BuyProductID(string packageId, Action<string> onSuccess, Action onFail, Action onCancel)
    {
        SetCallbacks(onSuccess, onFail, onCancel);

        var product = GetProduct(packageId);
        if (product == null)
        {
            Debug.LogWarningFormat("[PurchaseService] Can't buy {0}: store not ready", packageId);
            _onFail();
            return;
        }

        _controller.InitiatePurchase(product.definition.id);
    }

    /// <summary>
    /// Reports every package the store holds a receipt for; fails when there is none.
    /// </summary>
    public void RestorePurchases(Action<string> onSuccess, Action onFail, Action onCancel)
    {
        SetCallbacks(onSuccess, onFail, onCancel);

        if (ReportOwnedPackages() == 0)
        {
            _onFail();
        }
    }

    private Product GetProduct(string packageId)
    {
        if (_controller == null || !_storeIdsByPackage.TryGetValue(packageId, out var storeId))
        {
            return null;
        }
        return _controller.products.WithID(storeId);
    }

    private string GetPackageId(string storeId)
    {
        foreach (var pair in _storeIdsByPackage)
        {
            if (pair.Value == storeId)
            {
                return pair.Key;
            }
        }
        return storeId;
    }

    private int ReportOwnedPackages()
    {
        int owned = 0;
        if (_controller != null)
        {
            foreach (var product in _controller.products.all)
            {
                if (product.hasReceipt)
                {
                    owned++;
                    _onSuccess(GetPackageId(product.definition.id));
                }
            }
        }
        return owned;
    }

    // ------------------------
    // IStoreListener
    // ------------------------
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("[PurchaseService] Store initialized");
        _initializing = false;
        _controller = controller;
        ReportOwnedPackages();
        _onCancel();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarningFormat("[PurchaseService] Store initialization failed: {0}", error);
        _initializing = false;
        _onFail();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        _onSuccess(GetPackageId(e.purchasedProduct.definition.id));
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.LogWarningFormat("[PurchaseService] Purchase of {0} failed: {1}", product.definition.id, failureReason);
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            _onCancel();
        }
        else
        {
            _onFail();
        }
    }
}
