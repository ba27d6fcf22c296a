//* @file                   IAPManager.cs
//* @brief                  IAP support using Unity IAP.
//* @date                   20-Aug-2018
/// <summary>
/// IAP support using Unity IAP.
/// </summary>

using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// This is the listener for Unity IAP. The controller fields are static, so a new instance of this
/// component reuses an earlier initialization.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance { get; private set; }

    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// This id must match the product id configured in the store.
    /// </summary>
    private static string PRODUCT_NO_ADS = "com.telbetor.play2048.noads";

    //Unity will notify us here that there a successful purchase has occurred
    public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Only the no-ads product is recognized. Any other id is logged and still completed below.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //disable ads
            DisableAds();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the purchase is finished, so it is not delivered to this
        // listener again.
        return PurchaseProcessingResult.Complete;
    }

    //Awake function from Unity's MonoBehavior
    void Awake()
    {
        // The instance that awoke last becomes Instance.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Initialization is skipped when an earlier instance already received a controller.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    //Prepare for the purchase - This is similar to the Unity Example
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // NonConsumable makes removing ads a one-time purchase that the store can restore.
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        // This call is asynchronous. The result arrives in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //Buy the product that removes ads
    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {

            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an unknown id, so both conditions are checked before buying.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
        //Our Store is not Initialized
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // On Apple platforms we need to handle restoring purchases explicitly
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem - This is the part that is specific to Apple App Store
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases
            apple.RestoreTransactions((result) =>
            {
                // Restored purchases arrive through ProcessPurchase. This callback only reports
                // that the restore pass ended.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


#pragma warning disable 0067
    //This runs if succesfull
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
#pragma warning restore 0067

#pragma warning disable 0067
    //This runs if failed
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
#pragma warning restore 0067


#pragma warning disable 0067
    // This will be called when a purchase fails.

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
#pragma warning restore 0067    

    // Subscription
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product ID.
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// This runs for each no-ads ProcessPurchase, including restores. It only sets a flag and hides
    /// the banner, so repeated calls give the same result.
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
