using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener: sets the store up with the IAP products at start, gives their prices,
/// buys them and restores earlier purchases. Purchases are answered through the callbacks given.
/// </summary>
public class InAppPurchaser : Singleton<InAppPurchaser>, IStoreListener
{
    private IStoreController storeController;
    private IExtensionProvider storeExtensions;

    // The purchase waiting for the store's answer.
    private string pendingProductID;
    private Action pendingSuccess;
    private Action pendingFail;

    // Filled by ProcessPurchase while a restore runs.
    private bool restoring;
    private List<PurchaseEventArgs> restoredPurchases;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        IAP[] products = {
            IAP.CoinBox1, IAP.CoinBox2, IAP.CoinBox3, IAP.CoinBox4,
            IAP.GemsBox1, IAP.GemsBox2, IAP.GemsBox3, IAP.GemsBox4,
            IAP.PayToWin
        };
        foreach (IAP product in products)
        {
            product.AddToBuilder(builder);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return storeController != null && storeExtensions != null;
    }

    /// <summary>
    /// The store's price text for the product, or an empty string before the store is set up.
    /// </summary>
    public string GetProductPrice(string productId)
    {
        if (!IsInitialized())
        {
            return string.Empty;
        }

        Product product = storeController.products.WithID(productId);
        if (product == null)
        {
            return string.Empty;
        }
        return product.metadata.localizedPriceString;
    }

    /// <summary>
    /// Starts a purchase; exactly one of the callbacks runs when the store answers, onFail at once
    /// if the store is not set up.
    /// </summary>
    public void BuyProductID(string productId, Action onSuccess, Action onFail)
    {
        if (!IsInitialized())
        {
            Debug.Log("BuyProductID: store not initialized");
            onFail();
            return;
        }

        pendingProductID = productId;
        pendingSuccess = onSuccess;
        pendingFail = onFail;
        storeController.InitiatePurchase(productId);
    }

    /// <summary>
    /// Hands the completion the purchases the store restores; an empty list when there are none or
    /// the restore fails.
    /// </summary>
    public void RestorePurchases(Action<List<PurchaseEventArgs>> completion)
    {
        if (!IsInitialized())
        {
            completion(new List<PurchaseEventArgs>());
            return;
        }

        restoring = true;
        restoredPurchases = new List<PurchaseEventArgs>();
        storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            restoring = false;
            List<PurchaseEventArgs> restored = result ? restoredPurchases : new List<PurchaseEventArgs>();
            restoredPurchases = null;
            completion(restored);
        });
    }

    #region IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string productId = e.purchasedProduct.definition.id;

        if (restoring)
        {
            restoredPurchases.Add(e);
        }
        else if (pendingProductID == productId)
        {
            Action success = pendingSuccess;
            ClearPending();
            success();
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("Purchase of {0} failed: {1}", product.definition.id, failureReason));

        if (pendingProductID == product.definition.id)
        {
            Action fail = pendingFail;
            ClearPending();
            fail();
        }
    }

    #endregion

    void ClearPending()
    {
        pendingProductID = null;
        pendingSuccess = null;
        pendingFail = null;
    }
}
