using System;
using UnityEngine;

/// <summary>
/// Holds the store's items and sells them for bones through the store confirm screen. It lives
/// through level loads.
/// </summary>
public class StoreManagerScript : MonoBehaviour {

    [Serializable]
    public class StoreItemInfo
    {
        public string m_PlayerPref;
        public int m_Cost;
        public Texture m_StoreIcon;
    }

    // the items for sale
    public StoreManagerScript.StoreItemInfo[] m_StoreItemList;

    // status textures
    public Texture m_ForSaleTexture;
    public Texture m_OwnedTexture;

    // set by the confirm screen: true when the player chose ok
    public bool m_ConfirmScreenOk = false;

    // the store level the confirm screen goes back to
    public string m_ConfirmStoreName = string.Empty;

    // the item waiting on the confirm screen
    private StoreManagerScript.StoreItemInfo m_ConfirmItem = null;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        DontDestroyOnLoad( transform.gameObject );
	}


    /// <summary>
    /// Finds the item stored under the player pref.
    /// </summary>
    StoreManagerScript.StoreItemInfo FindItem ( string playerPref )
    {
        foreach (StoreManagerScript.StoreItemInfo item in m_StoreItemList)
        {
            if (item.m_PlayerPref == playerPref)
            {
                return item;
            }
        }
        return null;
    }


    /// <summary>
    /// True when the item is owned, so its price is not shown.
    /// </summary>
    public bool HidePriceTag ( string playerPref )
    {
        return EncryptedPlayerPrefs.GetInt( playerPref, 0 ) == 1;
    }


    /// <summary>
    /// Gets the owned or for sale texture of the item.
    /// </summary>
    public Texture GetStatusTexture ( string playerPref )
    {
        return HidePriceTag( playerPref ) ? m_OwnedTexture : m_ForSaleTexture;
    }


    /// <summary>
    /// Gets the item's cost in bones.
    /// </summary>
    public int GetCost ( string playerPref )
    {
        return FindItem( playerPref ).m_Cost;
    }


    /// <summary>
    /// Gets the item's icon.
    /// </summary>
    public Texture GetStoreIcon ( string playerPref )
    {
        return FindItem( playerPref ).m_StoreIcon;
    }


    /// <summary>
    /// Opens the confirm screen for an item not owned that the bones pay for.
    /// </summary>
    public void ClickStoreItem ( string playerPref )
    {
        StoreManagerScript.StoreItemInfo item = FindItem( playerPref );
        if (!HidePriceTag( playerPref ) && EncryptedPlayerPrefs.GetInt( "DogPile_Pref_BoneTotal" ) >= item.m_Cost)
        {
            m_ConfirmItem = item;
            m_ConfirmScreenOk = false;
            m_ConfirmStoreName = Application.loadedLevelName;
            Messenger<string>.Broadcast( "loadlevel", "DogPile_Menu_StoreConfirm" );
        }
    }


    /// <summary>
    /// Back in the store from the confirm screen: ok buys the item.
    /// </summary>
    void OnLevelWasLoaded ( int levelIndex )
    {
        if (m_ConfirmItem != null && Application.loadedLevelName == m_ConfirmStoreName)
        {
            if (m_ConfirmScreenOk)
            {
                EncryptedPlayerPrefs.SetInt( "DogPile_Pref_BoneTotal", EncryptedPlayerPrefs.GetInt( "DogPile_Pref_BoneTotal" ) - m_ConfirmItem.m_Cost );
                EncryptedPlayerPrefs.SetInt( m_ConfirmItem.m_PlayerPref, 1 );
                Messenger.Broadcast( "storeitem changed" );
            }

            m_ConfirmItem = null;
            m_ConfirmScreenOk = false;
        }
    }
}
