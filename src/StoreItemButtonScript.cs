using UnityEngine;

public class StoreItemButtonScript : MonoBehaviour {

    // store manager
    private StoreManagerScript m_StoreManager;
    /// <summary>
    /// Key passed to every store manager call for this item.
    /// </summary>
    public string m_PlayerPref = "DogPile_StoreItem_";

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        this.gameObject.AddComponent( "ButtonClickScript" );

        // Added in Start and removed in OnDisable; any "storeitem changed" refreshes this button.
        Messenger.AddListener( "storeitem changed", new Callback( OnStoreItemChanged ) );

        // get store manager
        GameObject storemanagerObj = GameObject.FindWithTag( "StoreManager" );
        // Needs an object tagged StoreManager in the scene.
        m_StoreManager = storemanagerObj.GetComponent<StoreManagerScript>();

        UpdateStatus();	
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        Messenger.RemoveListener( "storeitem changed", new Callback( OnStoreItemChanged ) );
    }


    /// <summary>
    /// Raises the scroll finished event.
    /// </summary>
    void OnScrollFinished ()
    {
        ButtonClickScript buttonclick = GetComponent<ButtonClickScript>();
        buttonclick.enabled = true;
    }


    /// <summary>
    /// Raises the store item changed event.
    /// </summary>
    void OnStoreItemChanged ()
    {
        UpdateStatus();
    }


    /// <summary>
    /// Sets the status texture, price and icon from the store manager. It runs on Start and on
    /// every store item change.
    /// </summary>
    void UpdateStatus ()
    {
        // find price if it exists.
        Transform priceText = null;
        Transform priceIcon = null;
        Transform priceTag = null;
        guiTexture.texture = m_StoreManager.GetStatusTexture( m_PlayerPref );
        // Children are matched by tag; if several match one tag, the last one wins.
        foreach (Transform child in transform)
        {
            if (child.tag == "StoreItemPriceText")
            {
                priceText = child;
            }

            if (child.tag == "StoreItemIcon")
            {
                priceIcon = child;
            }

            if (child.tag == "StoreItemPriceTag")
            {
                priceTag = child;
            }
        }


        // hide price and priceTag
        if ( m_StoreManager.HidePriceTag( m_PlayerPref ) )
        {
            priceText.guiText.enabled = false;
            priceTag.guiTexture.enabled = false;
        }
        else if (priceText.guiText.enabled)
        {
            // set prive text.
            priceText.guiText.text = ("" + m_StoreManager.GetCost( m_PlayerPref ));
        }


        if ( priceIcon )
        {
            priceIcon.guiTexture.texture = m_StoreManager.GetStoreIcon( m_PlayerPref );
        }
    }


    /// <summary>
    /// Button clicked callback.
    /// </summary>
    void OnButtonClick ()
    {
        Messenger.Broadcast( "buttonclicksound" );

        m_StoreManager.ClickStoreItem( m_PlayerPref );
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
