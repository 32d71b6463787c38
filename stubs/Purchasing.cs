// Stands in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Security) and the
// GooglePlayTangle key holder it generates. No store is behind it: every purchase answers
// unpaid (PaymentDeclined). Only a test's own UnityPurchasing.ApproveNextPurchase() lets the next
// purchase through, with a receipt that CrossPlatformValidator accepts for that product.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Security;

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

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata("no store");
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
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
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool approveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.products.ConvertAll(d => new Product(d)).ToArray();
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        // Test-only: the next purchase (and only that one) is paid. Nothing in the game or host calls it.
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        internal static bool TakeApproval()
        {
            bool approved = approveNext;
            approveNext = false;
            return approved;
        }
    }

    class StoreController : IStoreController
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.TakeApproval())
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = CrossPlatformValidator.Issue(product.definition.storeSpecificId);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    class ExtensionProvider : IExtensionProvider
    {
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }

        internal GooglePlayReceipt(string productID)
        {
            this.productID = productID;
        }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        // receipts this stand-in handed out for approved purchases, and the product each is for
        static readonly Dictionary<string, string> issued = new Dictionary<string, string>();

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        internal static string Issue(string productID)
        {
            string receipt = "{\"Store\":\"none\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N")
                + "\",\"Payload\":\"" + productID + "\"}";
            issued[receipt] = productID;
            return receipt;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string productID;
            if (unityIAPReceipt == null || !issued.TryGetValue(unityIAPReceipt, out productID))
                throw new IAPSecurityException("receipt not issued by this store");
            return new IPurchaseReceipt[] { new GooglePlayReceipt(productID) };
        }
    }

    // Unity IAP generates this class to hold the app's Google Play key; there is no key here.
    public class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return System.Text.Encoding.ASCII.GetBytes("no Google Play key");
        }
    }
}
