// Stands in for Unity IAP (UnityEngine.Purchasing): a store on this machine that takes no payment, so every purchase fails unless a test says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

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

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>Store-specific ids of one product: store name to id.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var store in stores) ids[store] = id; }
        internal string IdFor(string store) { string id; return ids.TryGetValue(store, out id) ? id : null; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        private ConfigurationBuilder() { }

        /// <summary>
        /// The modules passed in are ignored and every call returns a new, empty builder; Unity
        /// builds its store configuration from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            definitions.RemoveAll(d => d.id == id);
            // The ProductType is ignored and only the GooglePlay entry of storeIDs is kept, with
            // the product id as fallback; Unity keeps the type and the id for every store. Adding
            // an id a second time replaces its earlier definition.
            definitions.Add(new ProductDefinition(id, (storeIDs == null ? null : storeIDs.IdFor(GooglePlay.Name)) ?? id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true here; in Unity it is false for a product the store did not return.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToList(); }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Opens the store with the builder's products and answers the listener at once.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new StoreStandIn(listener, builder.definitions.Select(d => new Product(d)));
            // The listener is answered before Initialize returns; Unity calls it back later, once
            // the store has replied.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store on this machine. It takes no payment: a purchase fails with PaymentDeclined.
    /// Only a test may set <see cref="PaidReceiptForTest"/>; then a purchase is delivered with that receipt.
    /// </summary>
    public class StoreStandIn : IStoreController, IExtensionProvider
    {
        public static string PaidReceiptForTest;
        private static int transactions;
        private readonly IStoreListener listener;

        internal StoreStandIn(IStoreListener listener, IEnumerable<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (PaidReceiptForTest == null)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = PaidReceiptForTest;
            product.transactionID = "T" + (++transactions);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
