//* @file                   InAppPurchaseManager.cs
//* @brief                  IAP support using OpenIAB.            
//* @date                   20-Aug-2018

using System.Collections.Generic;
using UnityEngine;
using OnePF;

/// <summary>
/// IAP support using OpenIAB
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
    public static InAppPurchaseManager Instance
    {
        get
        {
            return FindObjectOfType<InAppPurchaseManager>();
        }
    }

    private OpenIABManager _openIAB; // IAB manager
    private bool IsInit { get; set; } // check is init
    private bool IsPurchasing; // Check is purchasing

    /// <summary>
    /// Each entry is copied by index onto the matching entry of storeProductsAndroid in OnEnable,
    /// so this list needs at least as many entries as that one; with 3 products and 2 rewards, the
    /// loop fails at index 2.
    /// </summary>
    [SerializeField]
    private List<int> storeRewards = new List<int>(); // Manage rewards
    [SerializeField]
    private List<StoreProduct> storeProductsAndroid = new List<StoreProduct>(); // Native
    [SerializeField]
    private List<StoreProduct> storeProductsAndroidTest = new List<StoreProduct>(); // Native test
    /// <summary>
    /// List of store product
    /// </summary>

    private List<StoreProduct> storeProducts = new List<StoreProduct>();

    /// <summary>
    /// Starts true and is set false only by PurchaseItem, so the product-matching step in
    /// PurchaseCallback runs only while a purchase started here is unresolved.
    /// </summary>
    private bool HasPurchased = true; // check for user has purchased or not.

    void OnEnable()
    {
        // Each enable adds another OpenIABManager, which must report through InitCallback before
        // purchases are accepted again.
        IsInit = false;
        _openIAB = gameObject.AddComponent<OpenIABManager>();

        /** SET PRODUCTS **/

        storeProducts = new List<StoreProduct>(storeProductsAndroid);

        for (int i = 0; i < storeProducts.Count; i++)
        {
            storeProducts[i].reward_int = storeRewards[i];
        }

        // Init results arrive in InitCallback, and purchase and restore results arrive in
        // PurchaseCallback.
        _openIAB.Init(storeProducts, PurchaseCallback, InitCallback);
    }

    void InitCallback(List<StoreProduct> items, string error)
    {
        // A null or empty error means success; any other value leaves IsInit false, so
        // PurchaseItem keeps ignoring calls.
        if (string.IsNullOrEmpty(error))
        {
            foreach (var item in items)
            {
                var id = item.id;

                DebugLogger.LogDebug("Init : " + id, this);

                // Unverified items are only logged and stay in the list that replaces
                // storeProducts below.
                if (!item.verified)
                {
                    DebugLogger.LogRetail(string.Format("Item {0} is not found in the native store", id), this);
                }

                DebugLogger.LogDebug("Received Item : " + item, string.Empty, null);
            }


            // From here on, itemIndex in PurchaseItem refers to positions in the list returned by
            // the store.
            storeProducts = items;
            DebugLogger.LogRetail("IAP Initialized.", this);
            // Can now purchase !
            IsInit = true;
        }
        else
        {
            DebugLogger.LogRetail("IAP Error during init : " + error, this);
        }
    }

    public void PurchaseItem(int itemIndex)
    {
        // All four conditions must hold, otherwise the call is silently ignored; with 3 products,
        // index 3 fails the Count check.
        if (IsInit && !IsPurchasing && _openIAB.IsInitialized && storeProducts.Count > itemIndex)
        {
            DebugLogger.LogDebug("Buy Item " + itemIndex, this);

            IsPurchasing = true;
            HasPurchased = false;
            _openIAB.Purchase(storeProducts[itemIndex]);
        }
    }



    void PurchaseCallback(OpenIABManager.IAPResult result, StoreProduct purchaseRef, Purchase purchase, bool isRestore = false, bool isPending = false)
    {

        // Non-restore results are dropped unless PurchaseItem set IsPurchasing first.
        if (!IsPurchasing && !isRestore)
        {
            return;
        }

        //Purchase / restore purchase is succesfull
        if (result == OpenIABManager.IAPResult.Successful)
        {
            // Successfull Purchase
            if (isRestore)
            {
                DebugLogger.LogRetail("Restore Successful.", this);
                //disbale ads
                DisableAds();
            }
            else
            {
                DebugLogger.LogRetail("Purchase Successful.", this);
            }

            // On a restore that arrives while a purchase is pending, DisableAds can run both above
            // and here.
            if (!HasPurchased)
            {
                // Search for the purchase in the storeProducts list
                for (int i = 0; i < storeProducts.Count; i++)
                {
                    StoreProduct product = storeProducts[i];

                    if (product.id.Equals(purchaseRef.id))
                    {
                        //disbale ads
                        DisableAds();

                        HasPurchased = true;

                        break;
                    }
                }

            }
            // The purchase is done, you have to consume the product or aknowledge the purchase.
            _openIAB.FinishTransaction(purchase, purchaseRef);
            // Cleared on every result branch so PurchaseItem can start another purchase.
            IsPurchasing = false;
        }

        // Parent needed
        else if (result == OpenIABManager.IAPResult.Deffered)
        {
            DebugLogger.LogRetail("Need parent aproval.", this);
            IsPurchasing = false;
        }

        // Purchase error
        else
        {
            DebugLogger.LogRetail("Purchase Failed.", this);
            IsPurchasing = false;
        }
    }

    public void RestorePurchase()
    {
        // Only the manager's own init state is checked; results come back through PurchaseCallback
        // with isRestore set.
        if (_openIAB.IsInitialized)
        {
            _openIAB.RestoreTransaction();
        }
    }

    /// <summary>
    /// Sets a static flag, hides the banner and refreshes the purchase button, so it can be called
    /// more than once.
    /// </summary>
    private void DisableAds()
    {
        DebugLogger.LogDebug("Disabling ADS!", string.Empty, null);
        AdsNetworkBase.DisableAds = true;

        //disable banner
        HeyZapAdManager.HideBanner();

        //update IAP UI
        GameManager.Instance.UpdateIAPButtonState();
    }
}
