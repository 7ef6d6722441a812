// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. The store answers one frame
// later (at once if the listener is not an active MonoBehaviour). Initialize answers OnInitialized
// with the products of the stand-in's catalogue (Purchasing.catalogue.json beside the stubs'
// assembly: ids, prices, price labels); products not in it are unavailable. Every purchase is
// unpaid and answers OnPurchaseFailed, unless a test's own call to
// StandardPurchasingModule.PayNextPurchaseForTest() made the next purchase paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        static bool payNext;
        static StandardPurchasingModule() { UnityHost.Resetting += () => payNext = false; }

        public static StandardPurchasingModule Instance() => instance;

        // Host side, for tests only: the next purchase call is paid (and only that one).
        public static void PayNextPurchaseForTest() => payNext = true;

        internal static bool TakePayment()
        {
            bool paid = payNext;
            payNext = false;
            return paid;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        /// <summary>
        /// Both module arguments are ignored and each call gives a new, empty builder, unlike Unity
        /// IAP, where the module chooses the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is dropped here, so consumable and non-consumable products behave
        /// alike; in Unity IAP the definition keeps its type.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        /// <summary>
        /// Always the same as id in this stub, with no way to give a store its own product id, as
        /// Unity IAP allows.
        /// </summary>
        public string storeSpecificId => id;
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public decimal localizedPrice { get; }
        internal ProductMetadata(string priceString, decimal price) { localizedPriceString = priceString; localizedPrice = price; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
        internal Product(ProductDefinition definition, ProductMetadata metadata, bool available)
        {
            this.definition = definition; this.metadata = metadata; availableToPurchase = available;
        }
    }

    public class ProductCollection
    {
        readonly Product[] products;
        internal ProductCollection(Product[] products) { this.products = products; }
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        const string CatalogueFile = "Purchasing.catalogue.json";

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Dictionary<string, ProductMetadata> catalogue = ReadCatalogue();
            if (catalogue == null)
            {
                Answer(listener, () => listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable));
                return;
            }
            Product[] products = builder.definitions.Select(d => catalogue.TryGetValue(d.id, out ProductMetadata m)
                ? new Product(d, m, true) : new Product(d, new ProductMetadata(string.Empty, 0m), false)).ToArray();
            if (!products.Any(p => p.availableToPurchase))
            {
                Answer(listener, () => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
                return;
            }
            Store store = new Store(listener, new ProductCollection(products));
            Answer(listener, () => listener.OnInitialized(store, store));
        }

        // The store's answers come a frame later, as from a real store.
        internal static void Answer(IStoreListener listener, Action answer)
        {
            MonoBehaviour mb = listener as MonoBehaviour;
            if (mb != null && mb.isActiveAndEnabled) mb.StartCoroutine(Later(answer));
            else answer();
        }

        static IEnumerator Later(Action answer)
        {
            yield return null;
            answer();
        }

        static Dictionary<string, ProductMetadata> ReadCatalogue()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(UnityPurchasing).Assembly.Location), CatalogueFile);
            if (!File.Exists(path))
            {
                Debug.LogError("Store stand-in: no " + path);
                return null;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                return doc.RootElement.GetProperty("products").EnumerateArray().ToDictionary(
                    p => p.GetProperty("id").GetString(),
                    p => new ProductMetadata(p.GetProperty("priceString").GetString(), p.GetProperty("price").GetDecimal()));
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                bool paid = StandardPurchasingModule.TakePayment();
                if (product == null || !product.availableToPurchase)
                {
                    UnityHost.Print("Store stand-in: product unavailable");
                    Answer(listener, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                }
                else if (!paid)
                {
                    UnityHost.Print("Store stand-in: " + product.definition.id + " not paid");
                    Answer(listener, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                }
                else
                {
                    UnityHost.Print("Store stand-in: " + product.definition.id + " paid");
                    // The result of ProcessPurchase is ignored, so answering Pending has no later
                    // effect here, unlike Unity IAP, which keeps such a purchase open until it is
                    // confirmed.
                    Answer(listener, () => listener.ProcessPurchase(new PurchaseEventArgs(product)));
                }
            }

            public T GetExtension<T>() where T : IStoreExtension => this is T ext ? ext : default;

            // Nothing was bought before in this store, so nothing is restored.
            public void RestoreTransactions(Action<bool> callback)
            {
                UnityHost.Print("Store stand-in: restore transactions (none)");
                Answer(listener, () => callback(true));
            }
        }
    }
}
