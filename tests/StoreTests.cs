/*
 * Checks the bone store's in-app purchase and the toy store by building their scenes in code,
 * clicking buttons, and reading the loaded level name and the encrypted bone total. Each test
 * builds the IAP manager or store manager prefab once and hands it to the scene's game manager as
 * a global. The scene callbacks store the created buttons in fields so a test can click them after
 * each reload.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The bone store's in-app purchase through the app-store stand-in, the item
/// store, and the buttons that require a manager.
/// </summary>
public class StoreTests : SceneTest
{
    private const string BoneStore = "DogPile_Menu_StoreDogBones", IAPConfirm = "DogPile_Menu_StoreIAPConfirm";
    private const string Hub = "DogPile_Menu_StoreHUB", Toys = "DogPile_Menu_StoreToys", Confirm = "DogPile_Menu_StoreConfirm";
    private readonly Texture m_ForSale = new Texture(), m_Owned = new Texture(), m_Icon = new Texture();
    /// <summary>
    /// Overwritten each time a scene callback runs, so after a reload they point at the new scene's
    /// buttons.
    /// </summary>
    private GameObject m_Button, m_Ok, m_Cancel;

    /// <summary>
    /// One product with an amount of 100 sits at index 0, matching the buy button's product index.
    /// The back button is a tagged child of its own prefab so the tests can look it up by tag.
    /// </summary>
    private void OpenBoneStore()
    {
        GameObject iapManager = Host.Prefab("IAPManager");
        iapManager.tag = "IAPManager";
        IAPManagerScript script = iapManager.AddComponent<IAPManagerScript>();
        script.m_IAPProductList = new[] { new IAPManagerScript.IAPProductInfo { m_ID = "Bones100", m_Amount = 100 } };
        script.m_BackToDogBoneStoreButton = Tagged("BackButton", Host.Prefab("BackButton")).transform;
        Host.AddScene(BoneStore, () =>
        {
            GameManager(LoadManager(), iapManager);
            m_Button = Button("Buy");
            m_Button.AddComponent<IAPButtonScript>().m_IAPProductIndex = 0;
            m_Button.AddComponent<RequiresManagerScript>().m_ManagerTag = "IAPManager";
        });
        Host.AddScene(IAPConfirm, () => GameManager());
        Host.AddScene(Hub, () => GameManager());
        Load(BoneStore);
    }

    [Fact]
    public void APurchaseAnsweredUnpaidAddsNoBonesAndOnePaidAddsTheAmountTimesTheQuantity()
    {
        OpenBoneStore();
        // With no payment queued, the purchase goes to the confirm screen and back to the store
        // within 0.4 seconds, and no bones are added.
        Click(m_Button);
        Run(0.2f);
        Assert.Equal(IAPConfirm, Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal(BoneStore, Application.loadedLevelName);
        Assert.Equal(0, EncryptedPlayerPrefs.GetInt("DogPile_Pref_BoneTotal"));

        // Paying for a quantity of 3 of the 100-bone product adds 3 × 100 = 300 bones.
        AppStoreBilling.PayNextPurchase("com.JalmeRex.DogPile.Bones100", 3);
        Click(m_Button);
        Run(0.4f);
        Assert.Equal(BoneStore, Application.loadedLevelName);
        Assert.Equal(300, EncryptedPlayerPrefs.GetInt("DogPile_Pref_BoneTotal"));
    }

    [Fact]
    public void AStuckIAPConfirmScreenGetsItsBackButtonAfterTenSeconds()
    {
        OpenBoneStore();
        Messenger<string>.Broadcast("loadlevel", IAPConfirm);
        // The back button must not exist at 9.5 seconds but must at 10.5.
        Run(9.5f);
        Assert.Equal(IAPConfirm, Application.loadedLevelName);
        Assert.Null(GameObject.FindWithTag("BackButton"));
        Run(1.0f);
        Assert.NotNull(GameObject.FindWithTag("BackButton"));
    }

    [Fact]
    public void ButtonsShowOnlyWhileTheirManagerIsThereAndPurchasesCanBeMade()
    {
        OpenBoneStore();
        // A button whose required manager no scene creates is disabled after one frame, while the
        // buy button, whose manager exists, stays enabled.
        GameObject adButton = Button("Ad");
        adButton.AddComponent<RequiresManagerScript>().m_ManagerTag = "AdManager";
        Run(Frame);
        Assert.False(adButton.GetComponent<GUITexture>().enabled);
        Assert.True(m_Button.GetComponent<GUITexture>().enabled);

        // With the product list emptied no purchase can be made. The buy button stays enabled for
        // 1.8 seconds, is off by 2.0, and the hub scene has loaded by 2.2.
        GameObject.FindWithTag("IAPManager").GetComponent<IAPManagerScript>().m_IAPProductList = new IAPManagerScript.IAPProductInfo[0];
        Run(1.8f);
        Assert.True(m_Button.GetComponent<GUITexture>().enabled);
        Run(0.2f);
        Assert.False(m_Button.GetComponent<GUITexture>().enabled);
        Run(0.2f);
        Assert.Equal(Hub, Application.loadedLevelName);
    }

    /// <summary>
    /// The one item costs 50 and is keyed by the preference the button names. Its price text, icon
    /// and price tag are tagged children, which the assertions read back.
    /// </summary>
    private void OpenToyStore(int bones)
    {
        GameObject storeManager = Host.Prefab("StoreManager");
        storeManager.tag = "StoreManager";
        StoreManagerScript store = storeManager.AddComponent<StoreManagerScript>();
        store.m_StoreItemList = new[] { new StoreManagerScript.StoreItemInfo { m_PlayerPref = "DogPile_StoreItem_Ball", m_Cost = 50, m_StoreIcon = m_Icon } };
        store.m_ForSaleTexture = m_ForSale;
        store.m_OwnedTexture = m_Owned;
        Host.AddScene(Toys, () =>
        {
            GameManager(LoadManager(), storeManager);
            m_Button = Button("Ball");
            m_Button.AddComponent<StoreItemButtonScript>().m_PlayerPref = "DogPile_StoreItem_Ball";
            Tagged("StoreItemPriceText", m_Button).AddComponent<GUIText>();
            Tagged("StoreItemIcon", m_Button).AddComponent<GUITexture>();
            Tagged("StoreItemPriceTag", m_Button).AddComponent<GUITexture>();
        });
        Host.AddScene(Confirm, () =>
        {
            GameManager();
            m_Ok = Button("Ok", 0.3f);
            m_Ok.AddComponent<StoreConfirmButtonScript>().m_ConfirmOk = true;
            m_Cancel = Button("Cancel", 0.7f);
            m_Cancel.AddComponent<StoreConfirmButtonScript>();
        });
        Load(Toys);
        // The bone total is written only after the scene's scripts have started. The tests then
        // read it back from the encrypted preferences.
        EncryptedPlayerPrefs.SetInt("DogPile_Pref_BoneTotal", bones);
    }

    [Fact]
    public void BuyingAnItemTakesItsCostOnOkAndNothingOnCancel()
    {
        OpenToyStore(120);
        Assert.Same(m_ForSale, m_Button.GetComponent<GUITexture>().texture);
        Assert.Equal("50", GameObject.FindWithTag("StoreItemPriceText").GetComponent<GUIText>().text);
        Assert.Same(m_Icon, GameObject.FindWithTag("StoreItemIcon").GetComponent<GUITexture>().texture);

        // Cancel returns to the toy store with the 120 bones untouched and the item still shown
        // for sale.
        Click(m_Button);
        Run(0.2f);
        Assert.Equal(Confirm, Application.loadedLevelName);
        Click(m_Cancel);
        Run(0.2f);
        Assert.Equal(Toys, Application.loadedLevelName);
        Assert.Equal(120, EncryptedPlayerPrefs.GetInt("DogPile_Pref_BoneTotal"));
        Assert.Same(m_ForSale, m_Button.GetComponent<GUITexture>().texture);

        // Ok takes the cost, leaving 120 − 50 = 70 bones, and stores 1 for the item. The button
        // then shows the owned texture, and the price text and price tag are hidden.
        Click(m_Button);
        Run(0.2f);
        Click(m_Ok);
        Run(0.2f);
        Assert.Equal(Toys, Application.loadedLevelName);
        Assert.Equal(70, EncryptedPlayerPrefs.GetInt("DogPile_Pref_BoneTotal"));
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("DogPile_StoreItem_Ball"));
        Assert.Same(m_Owned, m_Button.GetComponent<GUITexture>().texture);
        Assert.False(GameObject.FindWithTag("StoreItemPriceText").GetComponent<GUIText>().enabled);
        Assert.False(GameObject.FindWithTag("StoreItemPriceTag").GetComponent<GUITexture>().enabled);
    }

    [Fact]
    public void WithTooFewBonesNoConfirmScreenOpens()
    {
        // 10 bones is below the cost of 50, so the click leaves the toy store loaded and no
        // confirm screen opens.
        OpenToyStore(10);
        Click(m_Button);
        Run(0.3f);
        Assert.Equal(Toys, Application.loadedLevelName);
    }
}
