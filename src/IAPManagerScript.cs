using System;
using System.Collections.Generic;
/// <summary>
/// Runs the in-app purchase flow for bone currency and persists across scenes. It requests product
/// data from AppStoreBilling using IDs prefixed with the bundle name. OnIAPPurchaseRequest stores
/// the chosen prefixed ID and asks for the confirm scene. Once that scene loads, OnLevelWasLoaded
/// starts the purchase and arms a 10-second timer, after which Update spawns a back button. Billing
/// callbacks feed OnIAPProductList and OnIAPPurchase, which credit bones and send the player back
/// to store scenes through "loadlevel" broadcasts. Product data is requested again at start, on
/// entering store scenes, on resume and inside every purchase check.
/// </summary>
public class IAPManagerScript : UnityEngine.MonoBehaviour
{
    [Serializable]
    public class IAPProductInfo
    {
        public string m_ID;
        public int m_Amount;
    }
    private bool m_IAPFoundProductData;
    private string m_ClickedProductID = string.Empty;
    public IAPManagerScript.IAPProductInfo[] m_IAPProductList;
    private float m_SpawnBackToStore;
    private UnityEngine.Transform m_BackButtonRef;
    private bool m_IAPAllowed = true;
    public UnityEngine.Transform m_BackToDogBoneStoreButton;
    private void Start()
    {
        // The object survives the load into the confirm scene, so the pending product ID is still
        // there when that scene arrives.
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
        this.UpdatePermissions();
    }
    private void OnProductListReceived(List<UnityEngine.Object> productList)
    {
        this.OnIAPProductList(true);
    }
    private void OnProductListRequestFailed(string error)
    {
        this.OnIAPProductList(false);
    }
    private void OnReceiptValidationSuccessful()
    {
    }
    private void OnReceiptValidationFailed(string error)
    {
    }
    private void OnReceiptValidationRawResponseReceived(string response)
    {
    }
    /// <summary>
    /// Failures and cancels both go through OnIAPPurchase(false), which clears the pending ID and
    /// leaves the confirm scene.
    /// </summary>
    private void OnPurchaseFailed(string error)
    {
        this.OnIAPPurchase(false, string.Empty, 1);
    }
    private void OnPurchaseCancelled(string error)
    {
        this.OnIAPPurchase(false, string.Empty, 1);
    }
    private void OnPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        this.OnIAPPurchase(true, productIdentifier, quantity);
    }
    private void OnRestoreTransactionsFailed(string error)
    {
    }
    private void OnRestoreTransactionsFinished()
    {
    }
    /// <summary>
    /// The returned prefix (bundle name plus a dot) is used both when requesting products and when
    /// matching a completed purchase.
    /// </summary>
    private string PrefixBundle()
    {
        string bundle = "com.JalmeRex.DogPile";
        return bundle + ".";
    }
    /// <summary>
    /// Builds a comma-separated ID list: suffixes "a" and "b" become prefix+"a,"+prefix+"b", and an
    /// empty product list gives an empty string.
    /// </summary>
    private void UpdatePermissions()
    {
        string prefix = this.PrefixBundle();
        string productIds = string.Empty;
        int count = 0;
        IAPManagerScript.IAPProductInfo[] products = this.m_IAPProductList;
        for (int i = 0; i < products.Length; i++)
        {
            IAPManagerScript.IAPProductInfo product = products[i];
            if (count <= 0)
            {
                productIds += prefix + product.m_ID;
            }
            else
            {
                productIds = productIds + "," + prefix + product.m_ID;
            }
            count++;
        }
        AppStoreBilling.RequestProductData(productIds, this.OnProductListReceived, this.OnProductListRequestFailed);
    }
    private void OnLevelWasLoaded(int levelIndex)
    {
        // The bool test on a Unity object is false when the reference is null or already
        // destroyed, so an earlier back button is removed on every load.
        if (this.m_BackButtonRef)
        {
            UnityEngine.Object.Destroy(this.m_BackButtonRef.gameObject);
        }
        // Resetting the timer to 0 cancels any pending back-button spawn when the player leaves
        // the confirm scene.
        this.m_SpawnBackToStore = 0f;
        if (UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreDogBones" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreHUB")
        {
            this.UpdatePermissions();
        }
        if (UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreIAPConfirm")
        {
            this.m_SpawnBackToStore = 10f;
            if (this.m_ClickedProductID != string.Empty)
            {
                // The purchase starts only once the confirm scene is loaded; OnPurchaseCancelled
                // is passed as the failure callback.
                AppStoreBilling.PurchaseProduct(this.m_ClickedProductID, this.OnPurchaseSuccessful, this.OnPurchaseCancelled);
            }
        }
    }
    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            this.UpdatePermissions();
        }
    }
    public void OnIAPProductList(bool found)
    {
        this.m_IAPFoundProductData = found;
        // Without product data, the player is sent from the purchase screens to the store hub.
        if (!found && (UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreIAPConfirm" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreDogBones"))
        {
            Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_StoreHUB");
        }
    }
    public bool IAPCanMakePurchases()
    {
        this.UpdatePermissions();
        // The refresh above is asynchronous, so the result reflects an earlier request and can be
        // false on the first call.
        return this.m_IAPAllowed && this.m_IAPFoundProductData;
    }
    public void OnIAPPurchaseRequest(int productIndex)
    {
        if (!this.IAPCanMakePurchases())
        {
            // Outside the confirm and bone-store scenes the request goes on even when purchases
            // aren't possible.
            if (UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreIAPConfirm" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreDogBones")
            {
                Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_StoreHUB");
                return;
            }
        }
        // productIndex must be a valid index into m_IAPProductList.
        this.m_ClickedProductID = this.PrefixBundle() + this.m_IAPProductList[productIndex].m_ID;
        Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_StoreIAPConfirm");
    }
    public void OnIAPPurchase(bool success, string productString = "", int quantity = 1)
    {
        if (success)
        {
            string prefix = this.PrefixBundle();
            IAPManagerScript.IAPProductInfo[] products = this.m_IAPProductList;
            for (int i = 0; i < products.Length; i++)
            {
                IAPManagerScript.IAPProductInfo product = products[i];
                // Only an exact prefixed-ID match credits bones, e.g. m_Amount 100 with quantity 2
                // adds 200. An unknown ID credits nothing but still clears the pending state
                // below.
                if (prefix + product.m_ID == productString)
                {
                    EncryptedPlayerPrefs.SetInt("DogPile_Pref_BoneTotal", EncryptedPlayerPrefs.GetInt("DogPile_Pref_BoneTotal") + product.m_Amount * quantity);
                    EncryptedPlayerPrefs.SetInt("DogPile_Pref_BoneIAP", 1);
                    break;
                }
            }
        }
        this.m_ClickedProductID = string.Empty;
        // The player returns to the bone store only if still on the confirm scene.
        if (UnityEngine.Application.loadedLevelName == "DogPile_Menu_StoreIAPConfirm")
        {
            Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_StoreDogBones");
        }
    }
    private void Update()
    {
        if (this.m_SpawnBackToStore > 0f)
        {
            // Scaled deltaTime, so the countdown stops while Time.timeScale is 0.
            this.m_SpawnBackToStore -= UnityEngine.Time.deltaTime;
            if (this.m_SpawnBackToStore <= 0f)
            {
                if (this.m_BackToDogBoneStoreButton)
                {
                    this.m_BackButtonRef = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.m_BackToDogBoneStoreButton);
                }
            }
        }
    }
}
