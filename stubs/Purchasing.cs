// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing and its receipt validator).
// The store answers on a later frame, lists each registered product at the price of StoreListing
// (the host fills it) and answers unpaid: a purchase fails with PurchasingUnavailable. Only a
// test's own call to StoreListing.MarkPaid makes a product paid; then it has a receipt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum FakeStoreUIMode { StandardUser }
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public bool useMockBillingSystem;
        public FakeStoreUIMode useFakeStoreUIMode;

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        public IEnumerator GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string store = Application.platform == RuntimePlatform.Android ? GooglePlay.Name : AppleAppStore.Name;
            string storeId;
            products.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = storeIDs.byStore.TryGetValue(store, out storeId) ? storeId : id },
                metadata = StoreListing.Metadata(id),
                availableToPurchase = true
            });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
        public decimal localizedPrice;
        public string isoCurrencyCode;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
        public string receipt;
        public string transactionID;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
            Engine.later.Add(() =>
            {
                foreach (Product product in store.products.all)
                {
                    StoreListing.Deliver(product);
                }
                listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>
    /// What the store's console lists, and what this user has paid for.
    /// </summary>
    public static class StoreListing
    {
        static readonly Dictionary<string, ProductMetadata> prices = new Dictionary<string, ProductMetadata>();
        static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();
        static int transactions;

        public static void SetPrice(string productId, string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            prices[productId] = new ProductMetadata { localizedPriceString = localizedPriceString, localizedPrice = localizedPrice, isoCurrencyCode = isoCurrencyCode };
        }

        /// <summary>
        /// For tests only: the user has paid for the product under the app's current bundle identifier.
        /// </summary>
        public static void MarkPaid(string productId)
        {
            transactions++;
            receipts[productId] = JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "Store", "StandIn" }, { "bundleId", Application.bundleIdentifier }, { "productID", productId },
                { "transactionID", "T" + transactions }, { "purchaseDate", DateTime.UtcNow.ToString("o") }
            });
        }

        internal static ProductMetadata Metadata(string productId)
        {
            ProductMetadata metadata;
            return prices.TryGetValue(productId, out metadata) ? metadata : new ProductMetadata { localizedPriceString = "", isoCurrencyCode = "" };
        }

        // 支払い済みならレシートと取引IDを渡す
        internal static bool Deliver(Product product)
        {
            string receipt;
            if (!receipts.TryGetValue(product.definition.id, out receipt))
            {
                return false;
            }
            product.receipt = receipt;
            product.transactionID = JsonSerializer.Deserialize<Dictionary<string, string>>(receipt)["transactionID"];
            return true;
        }

        internal static void Reset()
        {
            prices.Clear();
            receipts.Clear();
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;
        public ProductCollection products { get; internal set; }

        public void InitiatePurchase(Product product)
        {
            Engine.later.Add(() =>
            {
                bool paid = StoreListing.Deliver(product);
                Console.WriteLine("[store] " + product.definition.storeSpecificId + " " + product.metadata.localizedPriceString + (paid ? ": paid" : ": not paid"));
                if (paid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.later.Add(() =>
            {
                foreach (Product product in products.all)
                {
                    if (StoreListing.Deliver(product))
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    }
                }
                callback(true);
            });
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    class Receipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
    }

    /// <summary>
    /// Reads the stand-in store's receipts; an empty, unreadable or foreign one throws.
    /// </summary>
    public class CrossPlatformValidator
    {
        readonly string bundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            bundleId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            Dictionary<string, string> fields;
            try
            {
                fields = JsonSerializer.Deserialize<Dictionary<string, string>>(unityIAPReceipt);
            }
            catch (Exception)
            {
                throw new IAPSecurityException("unreadable receipt");
            }
            if (fields["bundleId"] != bundleId)
            {
                throw new IAPSecurityException("receipt of another app: " + fields["bundleId"]);
            }
            return new IPurchaseReceipt[]
            {
                new Receipt { productID = fields["productID"], transactionID = fields["transactionID"], purchaseDate = DateTime.Parse(fields["purchaseDate"]).ToUniversalTime() }
            };
        }
    }

    // 鍵の代わりの仮のバイト列
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
