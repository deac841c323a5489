/*
 * Builds the purchase service's store package list from the configured packages and hands it to
 * the service.
 */
using System.Collections.Generic;
using DorteTro.Shared.Extensions;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InitPurchases : EventCommand
{
    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public PurchaseService purchaseService { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitPurchases] Init purchases");

        var packages = new List<IAPStorePackageData>();

        // Each configured package contributes only its id and store id. An empty configuration
        // still initializes the service, with an empty list.
        foreach (var packageConfig in configuration.purchases.packages)
        {
            var package = new IAPStorePackageData()
            {
                id = packageConfig.id,
                storeId = packageConfig.storeId
            };

            packages.Add(package);
        }

        purchaseService.Init(packages);
    }
}
