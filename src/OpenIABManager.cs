//* @file                   OpenIABManager.cs
//* @brief                  Drives OpenIAB for the in app purchases.
//* @date                   13-Dec-2026

using System;
using System.Collections.Generic;
using System.Linq;
using OnePF;
using UnityEngine;

/// <summary>
/// Drives OpenIAB: init with the store key, the products' check, purchase, consume and restore.
/// </summary>
public class OpenIABManager : MonoBehaviour
{
    /// <summary>
    /// This is the first argument of purchaseCallback.
    /// </summary>
    public enum IAPResult
    {
        Successful,
        Deffered,
        Failed
    }

    private List<StoreProduct> products;
    /// <summary>
    /// The arguments are the result, the product, the purchase (null on failure), whether this is a
    /// restore, and a last flag.
    /// </summary>
    private Action<IAPResult, StoreProduct, Purchase, bool, bool> purchaseCallback;
    private Action<List<StoreProduct>, string> initCallback;
    /// <summary>
    /// This holds the product of the latest Purchase call, because a failure event carries no sku
    /// to look the product up by.
    /// </summary>
    private StoreProduct purchasing;

    /// <summary>
    /// This becomes true only once the inventory arrives, and stays false when billing is not
    /// supported.
    /// </summary>
    public bool IsInitialized { get; private set; }

    /// <summary>
    /// Starts OpenIAB with the Google Play public key; initCallback gets the products, those the store sells verified.
    /// </summary>
    public void Init(List<StoreProduct> storeProducts, Action<IAPResult, StoreProduct, Purchase, bool, bool> onPurchase, Action<List<StoreProduct>, string> onInit)
    {
        products = storeProducts;
        purchaseCallback = onPurchase;
        initCallback = onInit;
        // Handlers are attached before OpenIAB.init so that no event raised during init is missed.
        // Calling Init again attaches each handler a second time, so each event would then arrive
        // twice.
        OpenIABEventManager.billingSupportedEvent += BillingSupported;
        OpenIABEventManager.billingNotSupportedEvent += BillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent += InventoryReceived;
        OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceeded;
        OpenIABEventManager.purchaseFailedEvent += PurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent += TransactionRestored;

        Options options = new Options();
        options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, GameConstants.GoogleStorePublicKey);
        OpenIAB.init(options);
    }

    public void Purchase(StoreProduct product)
    {
        purchasing = product;
        OpenIAB.purchaseProduct(product.id);
    }

    /// <summary>
    /// Ends a purchase: a product with a reward is consumed, so that it can be bought again.
    /// </summary>
    public void FinishTransaction(Purchase purchase, StoreProduct product)
    {
        // A product with reward_int of 0 or less is not consumed and stays owned, so
        // restoreTransactions can report it again.
        if (product.reward_int > 0)
        {
            OpenIAB.consumeProduct(purchase);
        }
    }

    public void RestoreTransaction()
    {
        OpenIAB.restoreTransactions();
    }

    void OnDestroy()
    {
        // The events are static, so each handler must be removed here, or the destroyed object
        // would go on receiving them.
        OpenIABEventManager.billingSupportedEvent -= BillingSupported;
        OpenIABEventManager.billingNotSupportedEvent -= BillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent -= InventoryReceived;
        OpenIABEventManager.purchaseSucceededEvent -= PurchaseSucceeded;
        OpenIABEventManager.purchaseFailedEvent -= PurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent -= TransactionRestored;
    }

    private void BillingSupported()
    {
        OpenIAB.queryInventory(products.Select(p => p.id).ToArray());
    }

    private void BillingNotSupported(string error)
    {
        // After a failed init, the products come back with verified unchanged, together with the
        // error, and IsInitialized stays false.
        initCallback(products, error);
    }

    private void InventoryReceived(Inventory inventory)
    {
        foreach (StoreProduct product in products)
        {
            // A product is marked verified only when the inventory has details for its id.
            product.verified = inventory.HasDetails(product.id);
        }
        IsInitialized = true;
        initCallback(products, null);
    }

    private void PurchaseSucceeded(Purchase purchase)
    {
        // Find gives null when the purchased sku matches no product in the list.
        purchaseCallback(IAPResult.Successful, products.Find(p => p.id == purchase.Sku), purchase, false, false);
    }

    private void PurchaseFailed(int errorCode, string error)
    {
        DebugLogger.LogDebug("Purchase error " + errorCode + ": " + error, this);
        // The product reported here is null if Purchase was never called.
        purchaseCallback(IAPResult.Failed, purchasing, null, false, false);
    }

    private void TransactionRestored(Purchase purchase)
    {
        // The fourth argument is true, which marks the purchase as restored rather than new.
        purchaseCallback(IAPResult.Successful, products.Find(p => p.id == purchase.Sku), purchase, true, false);
    }
}
