/*
 * Sells coin packs and a no-ads unlock through Unity IAP, and grants coins for rewarded ads
 * through AdsManager. Start registers each configured coin product as consumable and the no-ads
 * product as non-consumable. The store answers asynchronously through OnInitialized, which fills
 * the static references that every purchase method checks first. Purchases start with
 * InitiatePurchase and finish in ProcessPurchase, which either credits Economy money or sets the
 * no_ads PlayerPrefs flag that AdsManager reads. ProcessPurchase then shows a notification through
 * UINotificationManager.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour , IStoreListener
{
    /// <summary>
    /// Assigned in Start, so anything that reads it before this object's Start runs gets null.
    /// </summary>
    public static IAPManager instance;
    /// <summary>
    /// Both references are static, so the store connection outlives this component; a recreated
    /// IAPManager finds them set and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Serializable so coin packs can be filled in the inspector. Each productID must match a store
    /// product, and coinsAmount is what ProcessPurchase credits for it.
    /// </summary>
    [System.Serializable]
    public class CoinsProduct
    {
        public string productID;
        public int coinsAmount;
    }

    /// <summary>
    /// Order matters, because BuyProductByID takes an index into this array.
    /// </summary>
    public CoinsProduct[] coins_products;

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    public static string noAdsProductID = "noads";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Touching AdsManager.instance here also creates the ad singleton, which initializes the ad
    /// SDK in its OnEnable.
    /// </summary>
    void Start()
    {
        instance = this;

        if (m_StoreController == null)
        {
            InitializePurchasing();

        }

        AdsManager.instance.Intitalize();
    }

    public void GetCoinsVideoReward()
    {
        // Type 0 makes AdsManager pass 200 to the success delegate, so a finished video adds 200
        // to Economy money. The failure delegate runs only when the video fails to load, not when
        // it is closed early.
        AdsManager.instance.ShowRewardedVideoWithCallback((int amount) =>
        {
            Economy.instance.money += amount;
            UINotificationManager.instance.Create(NotificationType.one_button, "You earned " + amount + " coins for watching an ad!", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Highlighted, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }});
        }, () =>
        {
            UINotificationManager.instance.Create(NotificationType.one_button, "An error arised while watching ad. Try one more time.", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Highlighted, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }});
        }, 0);
    }

    public void InitializePurchasing()
    {
        // Prevents registering the products a second time when the store is already connected.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Example: with three coin packs configured, four products are registered: three
        // consumables and the no-ads non-consumable.
        for (int i = 0; i < coins_products.Length; i++)
        {
            builder.AddProduct(coins_products[i].productID, ProductType.Consumable);
        }
        builder.AddProduct(noAdsProductID, ProductType.NonConsumable);
        // Returns at once; the store answers later through OnInitialized or OnInitializeFailed on
        // this object.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so this stays false after a failed
        // initialization.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        if (IsInitialized())
        {
            // WithID gives null for an ID the store did not register, and the next check handles
            // that case with a notice.
            Product product = m_StoreController.products.WithID(noAdsProductID);
            Debug.Log(noAdsProductID);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later in ProcessPurchase or OnPurchaseFailed, not from this
                // call.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                UINotificationManager.instance.Create(NotificationType.one_button, "Not purchasing product, either is not found or is not available for purchase", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            UINotificationManager.instance.Create(NotificationType.one_button, "Buying product failed. Try to restart the app.", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
        }
    }

    /// <summary>
    /// id is an index into coins_products, for example 0 buys coins_products[0].productID. The
    /// index is read before the initialization check, so an out-of-range id throws
    /// IndexOutOfRangeException even while the store is not ready.
    /// </summary>
    public void BuyProductByID(int id)
    {
        string productID = coins_products[id].productID;

        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productID);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                UINotificationManager.instance.Create(NotificationType.one_button, "Not purchasing product, either is not found or is not available for purchase", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            UINotificationManager.instance.Create(NotificationType.one_button, "Buying product failed. Try to restart the app.", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
        }
    }

    void BuyProductID(string productId)
    {

        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                UINotificationManager.instance.Create(NotificationType.one_button, "Not purchasing product, either is not found or is not available for purchase", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            UINotificationManager.instance.Create(NotificationType.one_button, "Buying product failed. Try to restart the app.", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "OK", buttonType = NotificationButtonType.Default, onClick = () =>
                    {
                        UINotificationManager.instance.HideNotification();
                    }
                }
            });
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restores run only on iOS and macOS players. Restored items come back one by one through
        // ProcessPurchase, so a restored no-ads unlock sets the flag and shows its notification
        // again.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Called by Unity IAP once the products registered in InitializePurchasing are available.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logs. The references stay null, so every later purchase attempt shows the restart
    /// notice.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Runs for each successful or restored purchase. Any non-consumable is treated as the no-ads
    /// unlock; InitializePurchasing registers noAdsProductID as the only one.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.type == ProductType.NonConsumable)
        {
            // AdsManager.noAds reads this same key on each check, so banners and interstitials are
            // blocked from the next call on.
            PlayerPrefs.SetInt("no_ads", 1);
            PlayerPrefs.Save();

            AdsManager.instance.Intitalize();

            UINotificationManager.instance.Create(NotificationType.one_button, "Congratiulations! You purchased NO-ADS! Enjoy your game!", new NotificationButtonSettings[] {
                new NotificationButtonSettings()
                {
                    buttonText = "Thanks!", buttonType = NotificationButtonType.Highlighted, onClick = () =>
                    {
                        AquariumCanvasEvents.instance.CloseDonationMenu();
                        UINotificationManager.instance.HideNotification();
                    }
                }});

        }
        else
        {
            for (int i = 0; i < coins_products.Length; i++)
            {
                // Matches product IDs ordinally. The first matching pack is credited and the loop
                // stops, so duplicate IDs pay only once. Example: a pack with coinsAmount 500 adds
                // 500 to money. An ID with no match credits nothing.
                if (String.Equals(args.purchasedProduct.definition.id, coins_products[i].productID, StringComparison.Ordinal))
                {
                    Economy.instance.money += coins_products[i].coinsAmount;
                    UINotificationManager.instance.Create(NotificationType.one_button, "Congratiulations! You purchased " + coins_products[i].coinsAmount + " coins! Enjoy your game!", new NotificationButtonSettings[] {
                        new NotificationButtonSettings()
                        {
                            buttonText = "Thanks!", buttonType = NotificationButtonType.Highlighted, onClick = () =>
                            {
                                AquariumCanvasEvents.instance.CloseDonationMenu();
                                UINotificationManager.instance.HideNotification();
                            }
                        }});
                    break;
                }
            }
        }
        // Return a flag indicating wither this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the
        // cloud, and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs, so the player sees no notification for a failed or cancelled purchase.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
