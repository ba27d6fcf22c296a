// Stand-in for OpenIAB (OnePF), the Android in-app billing plug-in. No billing service is here: init
// needs the Google Play public key, the store lists the products asked for, and a purchase fails unpaid
// unless a test's own call sets Pays (or, for a restore, puts a product in Owned). Events come at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF;

public class Options
{
    public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
}

public static class OpenIAB_Android
{
    public const string STORE_GOOGLE = "com.google.play";
}

public class Purchase
{
    public string Sku { get; set; }
}

public class Inventory(string[] skus)
{
    public bool HasDetails(string sku) => skus.Contains(sku);
}

public static class OpenIABEventManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<Inventory> queryInventorySucceededEvent;
    public static Action<Purchase> purchaseSucceededEvent;
    public static Action<int, string> purchaseFailedEvent;
    public static Action<Purchase> transactionRestoredEvent;
}

public static class OpenIAB
{
    public static bool Pays;
    public static readonly HashSet<string> Owned = new HashSet<string>();

    public static void init(Options options)
    {
        if (options.storeKeys.TryGetValue(OpenIAB_Android.STORE_GOOGLE, out string key) && !string.IsNullOrEmpty(key))
        {
            OpenIABEventManager.billingSupportedEvent?.Invoke();
        }
        else
        {
            OpenIABEventManager.billingNotSupportedEvent?.Invoke("No public key for " + OpenIAB_Android.STORE_GOOGLE);
        }
    }

    public static void queryInventory(string[] skus) => OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(skus));

    public static void purchaseProduct(string sku)
    {
        if (!Pays)
        {
            OpenIABEventManager.purchaseFailedEvent?.Invoke(-1005, "Payment declined");
            return;
        }
        Owned.Add(sku);
        OpenIABEventManager.purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku });
    }

    public static void consumeProduct(Purchase purchase) => Owned.Remove(purchase.Sku);

    public static void restoreTransactions()
    {
        foreach (string sku in Owned.ToList())
        {
            OpenIABEventManager.transactionRestoredEvent?.Invoke(new Purchase { Sku = sku });
        }
    }
}
