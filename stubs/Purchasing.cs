// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): an in-memory app store.
// The store knows the products a ConfigurationBuilder added and answers the prices the host set with
// StoreHost.SetPrice (a product with no price set has price 0 and empty strings). Nothing is ever paid:
// InitiatePurchase records the request and reports OnPurchaseFailed(product, PaymentDeclined) to the
// listener. Only StoreHost.CompletePurchase simulates a paid purchase by calling listener.ProcessPurchase.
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
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void InitiatePurchase(string productId);
    }

    public class StandardPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("product id is empty", nameof(id));
            }
            // Adding the same id again replaces its type.
            Definitions.RemoveAll(d => d.id == id);
            Definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Answers at once: OnInitializeFailed if the host said so, otherwise OnInitialized with a
        // controller holding the builder's products.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null)
            {
                throw new ArgumentNullException(nameof(listener));
            }
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }
            StoreHost.Listener = listener;
            StoreHost.Controller = null;
            if (StoreHost.InitializeFails)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.Definitions)
            {
                products.Add(new Product(definition, true));
            }
            StoreController controller = new StoreController(listener, new ProductCollection(products));
            StoreHost.Controller = controller;
            listener.OnInitialized(controller, new ExtensionProvider());
        }
    }

    internal class ExtensionProvider : IExtensionProvider
    {
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;
        private readonly ProductCollection collection;

        public StoreController(IStoreListener listener, ProductCollection collection)
        {
            this.listener = listener;
            this.collection = collection;
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }
            InitiatePurchase(product.definition.id);
        }

        public void InitiatePurchase(string productId)
        {
            StoreHost.Requests.Add(productId);
            Product product = collection.WithID(productId);
            if (product == null)
            {
                // Unknown id: the store reports it unavailable, with a product carrying only the id.
                Product unknown = new Product(new ProductDefinition(productId, ProductType.Consumable), false);
                listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }

        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(decimal localizedPrice, string localizedPriceString, string isoCurrencyCode)
        {
            this.localizedPrice = localizedPrice;
            this.localizedPriceString = localizedPriceString;
            this.isoCurrencyCode = isoCurrencyCode;
        }

        public decimal localizedPrice { get; }

        public string localizedPriceString { get; }

        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }

        public ProductDefinition definition { get; }

        public bool availableToPurchase { get; }

        // True once StoreHost.CompletePurchase has delivered this product.
        public bool hasReceipt { get; internal set; }

        // Read from the host's price table at each call, so prices set after Initialize are answered too.
        public ProductMetadata metadata
        {
            get { return StoreHost.MetadataFor(definition.id); }
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        // Null for an id that was not added to the ConfigurationBuilder.
        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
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

    // Host-side controls for tests.
    public static class StoreHost
    {
        private class Price
        {
            public decimal Value;
            public string Text;
            public string IsoCode;
        }

        private static readonly Dictionary<string, Price> prices = new Dictionary<string, Price>();

        internal static readonly List<string> Requests = new List<string>();

        internal static bool InitializeFails;

        internal static IStoreListener Listener;

        internal static StoreController Controller;

        // Product ids passed to InitiatePurchase, in order.
        public static IReadOnlyList<string> PurchaseRequests
        {
            get { return Requests; }
        }

        public static void Reset()
        {
            prices.Clear();
            Requests.Clear();
            InitializeFails = false;
            Listener = null;
            Controller = null;
        }

        public static void SetPrice(string productId, decimal price, string priceString, string isoCode)
        {
            prices[productId] = new Price { Value = price, Text = priceString ?? "", IsoCode = isoCode ?? "" };
        }

        // When true, the next UnityPurchasing.Initialize calls OnInitializeFailed instead of OnInitialized.
        public static void FailInitialize(bool fail)
        {
            InitializeFails = fail;
        }

        // Simulates a paid purchase of a product the store knows: marks its receipt and returns what
        // the listener's ProcessPurchase answered.
        public static PurchaseProcessingResult CompletePurchase(string productId)
        {
            if (Controller == null)
            {
                throw new InvalidOperationException("the store is not initialized");
            }
            Product product = Controller.products.WithID(productId);
            if (product == null)
            {
                throw new ArgumentException("the store does not know product " + productId, nameof(productId));
            }
            product.hasReceipt = true;
            return Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        internal static ProductMetadata MetadataFor(string productId)
        {
            Price price;
            if (productId != null && prices.TryGetValue(productId, out price))
            {
                return new ProductMetadata(price.Value, price.Text, price.IsoCode);
            }
            return new ProductMetadata(0m, "", "");
        }
    }
}
