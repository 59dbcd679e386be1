// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in; the store initialises with the products the game defines, a purchase answers unpaid (UserCancelled) unless a test's own call approves one.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, SamsungApps, XiaomiMiPay, MacAppStore, AppleAppStore, WinRT, fake }

    public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }

    public enum AppleStorePromotionVisibility { Default, Hide, Show }

    /// <summary>Store names as they appear in the "Store" field of a receipt.</summary>
    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class AmazonApps { public const string Name = "AmazonAppStore"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // The listing the editor's test store gives: a nominal price, the id as the title.
            metadata = new ProductMetadata("$0.01", definition.id, "USD", 0.01m);
            // Every product is offered for sale here; in Unity IAP this flag comes from the
            // store's product listing and is false for products the store does not know.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products) { this.products = products; }

        public Product[] all { get { return products; } }

        public Product WithID(string id)
        {
            foreach (var p in products) if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    /// <summary>Per-store ids of one product (store name -> id).</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var s in stores) byStore[s] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule instance;

        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance()
        {
            return instance ?? (instance = new StandardPurchasingModule());
        }

        /// <summary>No app store on this machine.</summary>
        public AppStore appStore { get { return AppStore.NotSpecified; } }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private readonly StandInConfiguration configuration = new StandInConfiguration();

        private ConfigurationBuilder() { }

        /// <summary>
        /// Both modules are ignored and each call gives a fresh builder; in Unity IAP the modules
        /// decide which store the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store-specific id is the id itself unless an id is given for a store; this store has no name, so it never is.
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(IStoreConfiguration)configuration;
        }

        internal List<ProductDefinition> Products { get { return products; } }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers on the next engine frame: OnInitialized with the builder's products, or OnInitializeFailed(NoProductsAvailable) if it has none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) throw new ArgumentNullException("listener");
            StandInStore.Initialize(listener, builder);
        }
    }

    /// <summary>Store configurations: there is no app receipt on this machine.</summary>
    internal class StandInConfiguration : IAppleConfiguration, IUnityChannelConfiguration
    {
        public string appReceipt { get { return null; } }
        public bool fetchReceiptPayloadOnPurchase { get; set; }
    }

    /// <summary>The store-specific calls answer plainly: nothing deferred, no introductory prices, a restore restores nothing.</summary>
    internal class StandInExtensions : IExtensionProvider, IAppleExtensions, ISamsungAppsExtensions, IMoolahExtension,
        IMicrosoftExtensions, IUnityChannelExtensions, ITransactionHistoryExtensions, IGooglePlayStoreExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(IStoreExtension)this;
        }

        /// <summary>
        /// The callback is dropped and never called; Apple's store calls it for a purchase that
        /// waits for a parent's approval.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

        public Dictionary<string, string> GetIntroductoryPriceDictionary()
        {
            return new Dictionary<string, string>();
        }

        public void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visible) { }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[IAP] RestoreTransactions: nothing to restore");
            // The callback gets false on the next frame, as for a failed restore; Apple's store
            // passes true when the restore finishes, even if nothing came back.
            StandInStore.Later(() => { if (callback != null) callback(false); });
        }
    }

    internal class StandInController : IStoreController
    {
        private readonly IStoreListener listener;

        internal StandInController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            if (product == null)
            {
                Debug.Log("[IAP] InitiatePurchase " + productId + ": unknown product");
                StandInStore.Later(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            InitiatePurchase(product);
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null) throw new ArgumentNullException("product");
            // The approval is taken here, at the call, not when the answer runs. Without one the
            // purchase fails as UserCancelled on the next frame, where Unity IAP would open the
            // store's payment sheet.
            bool approved = StandInStore.TakeApproval();
            Debug.Log("[IAP] InitiatePurchase " + product.definition.id + ": " + (approved ? "approved by the test switch" : "not paid"));
            StandInStore.Later(() =>
            {
                if (!approved)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = MiniJson.JsonEncode(new Dictionary<string, object>
                {
                    { "Store", StandInStore.StoreName },
                    { "TransactionID", product.transactionID },
                    { "Payload", string.Empty },
                });
                // A Pending result is only logged; Unity IAP keeps such a purchase open until it
                // is confirmed and delivers it again after a restart.
                var result = listener.ProcessPurchase(new PurchaseEventArgs(product));
                Debug.Log("[IAP] ProcessPurchase " + product.definition.id + " -> " + result);
            });
        }
    }

    /// <summary>
    /// The billing stand-in's state. Nothing is ever paid; a test (only a test) may call
    /// <see cref="ApproveNextPurchase"/> so that the next InitiatePurchase reaches ProcessPurchase
    /// with an unsigned receipt (which the validators refuse). Answers come on the next engine frame.
    /// </summary>
    public static class StandInStore
    {
        internal const string StoreName = "StandInStore";

        private static readonly List<Action> pending = new List<Action>();
        private static int approvals;
        private static bool hooked;

        /// <summary>Test-only: the next purchase is approved (one purchase per call).</summary>
        public static void ApproveNextPurchase()
        {
            approvals++;
        }

        internal static bool TakeApproval()
        {
            if (approvals <= 0) return false;
            approvals--;
            return true;
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var definitions = builder.Products.ToArray();
            Debug.Log("[IAP] Initialize with " + definitions.Length + " product(s)");
            Later(() =>
            {
                if (definitions.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                var products = new Product[definitions.Length];
                for (int i = 0; i < definitions.Length; i++) products[i] = new Product(definitions[i]);
                listener.OnInitialized(new StandInController(listener, new ProductCollection(products)), new StandInExtensions());
            });
        }

        internal static void Later(Action action)
        {
            // The frame hook is added on the first call only; a reset of the engine host drops
            // queued answers and any approvals not yet used.
            if (!hooked)
            {
                hooked = true;
                EngineHost.FrameUpdate += RunPending;
                EngineHost.Resetting += () => { pending.Clear(); approvals = 0; };
            }
            pending.Add(action);
        }

        private static void RunPending()
        {
            if (pending.Count == 0) return;
            // A snapshot is run, so an answer that queues another (a restore started inside a
            // callback, say) waits for the following frame; a throwing answer is logged and the
            // rest still run.
            var now = pending.ToArray();
            pending.Clear();
            foreach (var a in now)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    /// <summary>Unity IAP's JSON helper (MiniJson.JsonDecode / JsonEncode).</summary>
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            return Facebook.MiniJSON.Json.Deserialize(json);
        }

        public static string JsonEncode(object json)
        {
            return Facebook.MiniJSON.Json.Serialize(json);
        }
    }

    public class StoreID
    {
        public StoreID(string store, string id)
        {
            this.store = store;
            this.id = id;
        }

        public string store;
        public string id;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        private readonly List<StoreID> storeIDs = new List<StoreID>();

        public ICollection<StoreID> allStoreIDs { get { return storeIDs; } }
    }

    /// <summary>The IAP catalog: Resources/IAPProductCatalog (JSON) when the data has one; otherwise empty.</summary>
    public class ProductCatalog
    {
        private readonly List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts { get { return products; } }

        public static ProductCatalog LoadDefaultCatalog()
        {
            var catalog = new ProductCatalog();
            var asset = Resources.Load<TextAsset>("IAPProductCatalog");
            if (asset == null) return catalog;
            var root = MiniJson.JsonDecode(asset.text) as Dictionary<string, object>;
            object list;
            if (root == null || !root.TryGetValue("products", out list) || !(list is List<object>)) return catalog;
            foreach (var o in (List<object>)list)
            {
                var p = o as Dictionary<string, object>;
                if (p == null || !p.ContainsKey("id")) continue;
                var item = new ProductCatalogItem { id = p["id"] as string };
                object type;
                if (p.TryGetValue("type", out type) && type is long) item.type = (ProductType)(long)type;
                object ids;
                if (p.TryGetValue("storeIDs", out ids) && ids is List<object>)
                {
                    foreach (var s in (List<object>)ids)
                    {
                        var sid = s as Dictionary<string, object>;
                        if (sid != null && sid.ContainsKey("store") && sid.ContainsKey("id"))
                            item.allStoreIDs.Add(new StoreID(sid["store"] as string, sid["id"] as string));
                    }
                }
                catalog.products.Add(item);
            }
            return catalog;
        }
    }

    /// <summary>The receipt wrapper Unity IAP writes (Store, TransactionID, Payload).</summary>
    [Serializable]
    public class UnifiedReceipt
    {
        public string Payload;
        public string Store;
        public string TransactionID;
    }

    [Serializable]
    public class UnityChannelPurchaseReceipt
    {
        public string storeSpecificId;
        public string transactionId;
        public string orderQueryToken;
    }

    public enum Result { True, False, Unsupported }

    /// <summary>Subscription details read from a store receipt; only Google Play and Apple receipts carry them.</summary>
    public class SubscriptionInfo
    {
        private readonly string productId;
        private readonly DateTime purchaseDate;
        private readonly DateTime expireDate;
        private readonly bool subscribed, expired, cancelled, freeTrial, autoRenewing, introductory;
        private readonly string introductoryPrice;
        private readonly TimeSpan introductoryPeriod;
        private readonly long introductoryCycles;

        internal SubscriptionInfo(string productId, DateTime purchaseDate, DateTime expireDate, bool subscribed, bool expired,
            bool cancelled, bool freeTrial, bool autoRenewing, bool introductory, string introductoryPrice,
            TimeSpan introductoryPeriod, long introductoryCycles)
        {
            this.productId = productId;
            this.purchaseDate = purchaseDate;
            this.expireDate = expireDate;
            this.subscribed = subscribed;
            this.expired = expired;
            this.cancelled = cancelled;
            this.freeTrial = freeTrial;
            this.autoRenewing = autoRenewing;
            this.introductory = introductory;
            this.introductoryPrice = introductoryPrice;
            this.introductoryPeriod = introductoryPeriod;
            this.introductoryCycles = introductoryCycles;
        }

        private static Result R(bool b) { return b ? Result.True : Result.False; }

        public string getProductId() { return productId; }
        public DateTime getPurchaseDate() { return purchaseDate; }
        public DateTime getExpireDate() { return expireDate; }
        public Result isSubscribed() { return R(subscribed); }
        public Result isExpired() { return R(expired); }
        public Result isCancelled() { return R(cancelled); }
        public Result isFreeTrial() { return R(freeTrial); }
        public Result isAutoRenewing() { return R(autoRenewing); }
        public Result isIntroductoryPricePeriod() { return R(introductory); }
        public TimeSpan getRemainingTime() { return expireDate > DateTime.UtcNow ? expireDate - DateTime.UtcNow : TimeSpan.Zero; }
        public string getIntroductoryPrice() { return introductoryPrice; }
        public TimeSpan getIntroductoryPricePeriod() { return introductoryPeriod; }
        public long getIntroductoryPricePeriodCycles() { return introductoryCycles; }
    }

    public class ReceiptParserException : Exception
    {
        public ReceiptParserException(string message) : base(message) { }
    }

    public class NullReceiptException : ReceiptParserException
    {
        public NullReceiptException() : base("The product has no receipt") { }
    }

    public class StoreSubscriptionInfoNotSupportedException : ReceiptParserException
    {
        public StoreSubscriptionInfoNotSupportedException(string message) : base(message) { }
    }

    /// <summary>
    /// Reads subscription details from a product's receipt. Only signed Google Play / Apple
    /// receipts carry them; this machine has neither, so every receipt is refused.
    /// </summary>
    public class SubscriptionManager
    {
        private readonly string receipt;

        /// <summary>
        /// intro_json is ignored; Unity IAP reads Apple introductory-price details from it.
        /// </summary>
        public SubscriptionManager(Product product, string intro_json)
        {
            receipt = product == null ? null : product.receipt;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            if (string.IsNullOrEmpty(receipt)) throw new NullReceiptException();
            var wrapper = MiniJson.JsonDecode(receipt) as Dictionary<string, object>;
            object store;
            string name = wrapper != null && wrapper.TryGetValue("Store", out store) ? store as string : null;
            throw new StoreSubscriptionInfoNotSupportedException("Store not supported: " + (name ?? "(unreadable receipt)"));
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreExtension { }

    public interface IStoreConfiguration { }
}
