// Stand-in for the OpenIAB billing plug-in (namespace OnePF): no store is reached here.
// Every purchase answers unpaid through purchaseFailedEvent; only a test's own call to
// OpenIAB.PayNextPurchase() makes the next purchase raise purchaseSucceededEvent instead.
using System;
using System.Collections.Generic;

namespace OnePF
{
    /// <summary>
    /// Purchase keeps the order id, sku and time it is given, and PurchaseState is fixed at 0,
    /// whereas OpenIAB's purchase takes its state from the store's reply.
    /// </summary>
    public class Purchase
    {
        public Purchase(string orderId, string sku, long purchaseTime)
        {
            OrderId = orderId;
            Sku = sku;
            PurchaseTime = purchaseTime;
        }

        public string OrderId { get; private set; }
        public string Sku { get; private set; }
        public long PurchaseTime { get; private set; }
        public int PurchaseState { get { return 0; } }
    }

    public class Inventory { }

    public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public string[] prefferedStoreNames;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class OpenIAB
    {
        private static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
        private static bool payNext;

        public static void enableDebugLogging(bool enabled) { }

        /// <summary>
        /// The store name is ignored, so each sku keeps one store sku whichever store is named,
        /// unlike OpenIAB, which maps skus per store.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
            skus[sku] = storeSku;
        }

        /// <summary>No billing service on this machine: init reports billing as supported and nothing else.</summary>
        public static void init(Options options)
        {
            OpenIABEventManager.billingSupportedEvent?.Invoke();
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            if (!skus.ContainsKey(sku))
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(-1, "Unknown sku " + sku);
            }
            else if (payNext)
            {
                payNext = false;
                Purchase purchase = new Purchase(Guid.NewGuid().ToString("N"), sku, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                OpenIABEventManager.purchaseSucceededEvent?.Invoke(purchase);
            }
            else
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "Payment not made");
            }
        }

        /// <summary>
        /// Consumption always succeeds here, unlike OpenIAB, which can raise
        /// consumePurchaseFailedEvent.
        /// </summary>
        public static void consumeProduct(Purchase purchase)
        {
            OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
        }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void PayNextPurchase()
        {
            payNext = true;
        }
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
        public const string STORE_YANDEX = "com.yandex.store";
    }

    public class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }
}

/// <summary>The plug-in's event hub, in the global namespace as in the plug-in.</summary>
public class OpenIABEventManager : UnityEngine.MonoBehaviour
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<OnePF.Purchase> purchaseSucceededEvent;
    public static Action<int, string> purchaseFailedEvent;
    public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
}
