using UnityEngine;

public class IAPButtonScript : MonoBehaviour {

    /// <summary>
    /// A negative index means no product; a click then only plays the sound.
    /// </summary>
    public int m_IAPProductIndex = -1;

    private IAPManagerScript m_IAPManager = null;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        this.gameObject.AddComponent( "ButtonClickScript" );
        // The purchase request needs an object tagged IAPManager; without one, clicks only play
        // the sound.
        GameObject IAPMang = GameObject.FindWithTag( "IAPManager" );
        if (IAPMang)
        {
            m_IAPManager = IAPMang.GetComponent<IAPManagerScript>();
        }
	}


	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        Messenger.Broadcast( "buttonclicksound" );

        if ( m_IAPManager && m_IAPProductIndex >= 0 )
        {
            m_IAPManager.OnIAPPurchaseRequest( m_IAPProductIndex );
        }
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
