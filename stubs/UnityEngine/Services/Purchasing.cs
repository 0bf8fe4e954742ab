// Plain stand-in for Unity's billing service (UnityEngine.Purchasing): no store here, so a purchase answers unpaid and a restore finds nothing, unless a test sets StandInStore.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable
    }

    // Never reported: the stand-in's store always initializes.
    public enum InitializationFailureReason
    {
    }

    // Stand-in only: what the store answers. Only tests set it; EngineLoop.Reset() calls Reset().
    public static class StandInStore
    {
        // False: every purchase fails as unpaid.
        public static bool AcceptPurchases;

        // Product ids a restore hands back; empty: a restore returns no purchases.
        public static List<string> RestorablePurchases = new List<string>();

        public static void Reset()
        {
            AcceptPurchases = false;
            RestorablePurchases = new List<string>();
        }
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule m) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
        public string storeSpecificId => id;
    }

    public class ProductMetadata
    {
        // No store, so no price can be had.
        public string localizedPriceString => "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        // Null for an id the store was not set up with.
        public Product WithID(string id) => Array.Find(products, p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        // Initializes at once, with the builder's products.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStoreController(listener, builder.products);
            listener.OnInitialized(store, store);
        }
    }

    // The one store object: controller and Apple extensions over the builder's products.
    internal class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        internal StandInStoreController(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.ConvertAll(d => new Product(d)).ToArray());
        }

        public ProductCollection products { get; }

        // Answers at once: paid only when StandInStore.AcceptPurchases is set.
        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)),
                    PurchaseFailureReason.ProductUnavailable);
            }
            else if (StandInStore.AcceptPurchases)
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }
        }

        public T GetExtension<T>() => this is T extension ? extension : default(T);

        // Hands back the restorable purchases this store was set up with, then reports success.
        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (string id in StandInStore.RestorablePurchases.ToArray())
            {
                Product product = products.WithID(id);
                if (product != null)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
            callback(true);
        }
    }
}
