using UnityEngine;

public class StoreConfirmButtonScript : MonoBehaviour {

    // are we ok or cancel
    public bool m_ConfirmOk = false;

    // store manager
    private StoreManagerScript m_StoreManager;

    // can we click
    private bool m_CanClick = true;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        // add button click script
        this.gameObject.AddComponent( "ButtonClickScript" );
        // Only the cancel button answers the back button.
        if (!m_ConfirmOk)
        {
            this.gameObject.GetComponent<ButtonClickScript>().SetHardwareBackButton();
        }
        
        // get store manager
        GameObject storemanagerObj = GameObject.FindWithTag( "StoreManager" );
        // Needs an object tagged StoreManager in the scene.
        m_StoreManager = storemanagerObj.GetComponent<StoreManagerScript>();
	}


    /// <summary>
    /// Button clicked callback.
    /// </summary>
    void OnButtonClick ()
    {
        if (m_CanClick)
        {
            // write confirm option
            m_StoreManager.m_ConfirmScreenOk = m_ConfirmOk;


            // set next level
            string nextScene = m_StoreManager.m_ConfirmStoreName;
            // An empty store name falls back to the store hub scene.
            if (nextScene != string.Empty)
            {
                Messenger<string>.Broadcast( "loadlevel", nextScene );
            }
            else
            {
                Messenger<string>.Broadcast( "loadlevel", "DogPile_Menu_StoreHUB" );
            }



            Messenger.Broadcast( "buttonclicksound" );
            
            // Clicks once only; later clicks are ignored.
            m_CanClick = false;
        }
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
