/*
 * Wraps Unity IAP as a scene singleton. Start registers every Purchases.list entry as a product
 * and starts store initialization, with this object as the listener. Store callbacks then drive
 * each Purchase's own callbacks. OnInitialized restores non-consumables by receipt and fills in
 * prices, and OnInitializeFailed reports to every entry. ProcessPurchase and OnPurchaseFailed
 * match the product id against Purchase titles. The controller and extension provider are static,
 * and the buy, price and restore methods act only once both are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

namespace Dordevel.Purchasing {
    /// <summary>
    /// Purchaser
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener {

        public const string AD_PREFS_KEY = "fsf5fs!dggregg43";

        private static Purchaser _instance = null;
        /// <summary>
        /// Static, so once set they are shared by every instance, and a later instance's Start
        /// skips initialization.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// Keeps the first instance for GetInsance; any later one destroys its whole GameObject,
        /// not just this component.
        /// </summary>
        void Awake() {
            if (_instance == null) {
                _instance = this;
            }
            else {
                Destroy(gameObject);
            }
        }

        void Start() {
            if (m_StoreController == null) {
                InitializePurchasing();
            }
        }

        public static Purchaser GetInsance() {
            return Purchaser._instance;
        }

        public void InitializePurchasing() {
            if (IsInitialized()) {
                return;
            }

            // Each Purchase title serves as the product id and as the store-specific id for both
            // the App Store and Google Play; consumable picks the product type.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var purchase in Purchases.list) {
                builder.AddProduct(purchase.title, purchase.consumable ? ProductType.Consumable : ProductType.NonConsumable, new IDs {
                    {purchase.title, AppleAppStore.Name},
                    {purchase.title, GooglePlay.Name}
                });
            }
            // Initialization is asynchronous: the result arrives in OnInitialized or
            // OnInitializeFailed, and the static fields stay null until then.
            UnityPurchasing.Initialize(this, builder);
        }


        private bool IsInitialized() {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// The outcome comes back through ProcessPurchase or OnPurchaseFailed, not from this call;
        /// unknown or unavailable products, an uninitialized store or a caught exception only log.
        /// </summary>
        public void BuyProductID(string productId) {
            try {
                if (IsInitialized()) {

                    Product product = m_StoreController.products.WithID(productId);
                    if ((product != null) && product.availableToPurchase) {
                        Debug.Log("Purchasing product asychronously: " + product.definition.id);
                        m_StoreController.InitiatePurchase(product);
                    }
                    else {
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else {
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e) {
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }


        /// <summary>
        /// Returns the localized price, a space and the ISO currency code, such as "0.99 USD"; null
        /// when the store isn't ready, the product is missing or unavailable, or an exception is
        /// caught.
        /// </summary>
        public string GetProductLocalizedPriceByID(string productId) {
            try {
                if (IsInitialized()) {

                    Product product = m_StoreController.products.WithID(productId);
                    if ((product != null) && product.availableToPurchase) {
                        return product.metadata.localizedPriceString + " " + product.metadata.isoCurrencyCode;
                    }
                    else {
                        Debug.Log("GetProductPriceByID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                        return null;
                    }
                }
                else {
                    Debug.Log("GetProductPriceByID FAIL. Not initialized.");
                    return null;
                }
            }
            catch (Exception e) {
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }

            return null;
        }


        /// <summary>
        /// Works only on iPhone and macOS players; the callback reports only whether restoring ran,
        /// and restored items arrive through ProcessPurchase.
        /// </summary>
        public void RestorePurchases() {
            if (!IsInitialized()) {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        /// <summary>
        /// Storing both objects here is what lets the other public methods proceed.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
            foreach (var purchase in Purchases.list) {
                if (!purchase.consumable) {
                    // A receipt means the non-consumable is already owned, so its Success callback
                    // runs on every initialization; without one, its Fail callback runs instead.
                    if (controller.products.WithID(purchase.title).hasReceipt) {
                        Debug.Log("Purchase YES " + purchase.title);
                        purchase.Success();
                    }
                    else {
                        Debug.Log("Purchase NO " + purchase.title);
                        purchase.Fail();
                    }
                }
                // Every entry, consumable or not, receives the bare localized price string,
                // without the currency code that GetProductLocalizedPriceByID appends.
                purchase.SetPrice(controller.products.WithID(purchase.title).metadata.localizedPriceString);
            }
        }

        /// <summary>
        /// Every entry gets FailInit; the static fields stay null, so later buy and price calls
        /// only log.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error) {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
            foreach (var purchase in Purchases.list) {
                purchase.FailInit();
            } 
        }

        /// <summary>
        /// The loop does not stop at the first match, so every entry whose title equals the product
        /// id ordinally gets analytics and Success.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
            foreach (var purchase in Purchases.list) {
                if (String.Equals(args.purchasedProduct.definition.id, purchase.title, StringComparison.Ordinal)) {
                    Debug.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);
                    Analytics.Transaction(
                        args.purchasedProduct.definition.id,
                        args.purchasedProduct.metadata.localizedPrice,
                        args.purchasedProduct.metadata.isoCurrencyCode,
                        args.purchasedProduct.receipt, null);
                    // The logged availableAd is read before Success runs the purchase callback, so
                    // it holds the pre-purchase value.
                    Analytics.LogEvent(_define.purchaseSucKey, new Dictionary<string, object> { { _define.noAdsKey, StaticData.availableAd } });
                    purchase.Success();
                }
                    
            }
            // Complete is returned even when no title matched, so the store treats every delivered
            // purchase as finished.
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Matches exactly as ProcessPurchase does, calling Fail on each entry whose title equals
        /// the product id.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {

            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            foreach (var purchase in Purchases.list) {
                if (String.Equals(product.definition.id, purchase.title, StringComparison.Ordinal)) {
                    Debug.Log("ProcessPurchase: FAIL. Product: " + product.definition.id);
                    Analytics.LogEvent(_define.purchaseFailKey, new Dictionary<string, object> { { _define.noAdsKey, StaticData.availableAd } });
                    purchase.Fail();
                }
                    
            }
        }
    }
}
