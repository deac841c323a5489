// Billing stand-in (not Unity IAP's code): the store is not reachable here, so initialisation
// fails with PurchasingUnavailable and nothing is ever paid. Only a test may hand in a store of its
// own through `openStore`. The types keep Unity IAP's shape so the game's PurchaseService runs
// unchanged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here and only the id is kept. Unity IAP keeps the type
            // in the product's definition.
            productIds.Add(id);
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata, bool hasReceipt)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.hasReceipt = hasReceipt;
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        public bool hasReceipt { get; }
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// None here; only test code sets it, the game never touches it.
        /// </summary>
        public static System.Func<IStoreListener, List<string>, IStoreController> openStore;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (openStore != null)
            {
                // The listener hears back before Initialize returns, and its extensions are null.
                // Unity IAP answers later and passes a real extension provider.
                listener.OnInitialized(openStore(listener, builder.productIds), null);
                return;
            }
            Debug.LogFormat("[UnityPurchasing] No store available for {0} products", builder.productIds.Count);
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        }

        /// <summary>
        /// Does nothing here; Unity IAP's version clears its log of finished transactions.
        /// </summary>
        public static void ClearTransactionLog()
        {
        }
    }
}
