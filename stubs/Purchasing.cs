// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): an in-memory app store that knows the
// products a ConfigurationBuilder added and answers the prices the host set with StoreHost.SetPrice
// (a product with no price set has price 0 and empty strings). It takes no payment: the game's
// scripts only read prices.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once: OnInitializeFailed if the host said so, else OnInitialized.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (StoreHost.InitializeFails)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            listener.OnInitialized(new StoreController { products = new ProductCollection { list = builder.Products } }, new ExtensionProvider());
        }
    }

    internal class ExtensionProvider : IExtensionProvider
    {
    }

    internal class StoreController : IStoreController
    {
        public ProductCollection products { get; set; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        /// <summary>Read from the host's price table at each call.</summary>
        public ProductMetadata metadata
        {
            get
            {
                ProductMetadata price;
                return StoreHost.prices.TryGetValue(definition.id, out price) ? price : new ProductMetadata { localizedPriceString = "", isoCurrencyCode = "" };
            }
        }
    }

    public class ProductCollection
    {
        internal List<Product> list;

        /// <summary>Null for an id that was not added to the ConfigurationBuilder.</summary>
        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    /// <summary>Host side: the prices the store answers, and a store that fails to start.</summary>
    public static class StoreHost
    {
        internal static readonly Dictionary<string, ProductMetadata> prices = new Dictionary<string, ProductMetadata>();
        internal static bool InitializeFails;

        public static void Reset()
        {
            prices.Clear();
            InitializeFails = false;
        }

        public static void SetPrice(string productId, decimal price, string priceString, string isoCode)
        {
            prices[productId] = new ProductMetadata { localizedPrice = price, localizedPriceString = priceString, isoCurrencyCode = isoCode };
        }

        public static void FailInitialize(bool fail)
        {
            InitializeFails = fail;
        }
    }
}
