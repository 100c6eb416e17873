/*
 * Adds a ButtonClickScript and, on click, plays the click sound and opens the address set for the
 * running platform: m_WebURL for the web players and Flash, m_AndroidURL on Android, and m_iOSURL
 * on iPhone. An empty address, or any other platform, opens nothing.
 */
using UnityEngine;

public class URLButtonScript : MonoBehaviour {

    public string m_WebURL = string.Empty;
    public string m_AndroidURL = "market://details?id=com.TalbeZa.TowerPuzzle";
    public string m_iOSURL = "market://details?id=com.TalbeZa.TowerPuzzle";

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        // The component added here sends OnButtonClick to this object when a press is released
        // over the texture.
        this.gameObject.AddComponent( "ButtonClickScript" );
	}
	

	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        Messenger.Broadcast( "buttonclicksound" );

        // web player
        if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            if (m_WebURL != string.Empty)
            {
                Application.OpenURL( m_WebURL );
            }
        }

        // android
        if (Application.platform == RuntimePlatform.Android)
        {
            if (m_AndroidURL != string.Empty)
            {
                Application.OpenURL( m_AndroidURL );
            }
        }


        // ios
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (m_iOSURL != string.Empty)
            {
                Application.OpenURL( m_iOSURL );
            }
        }


        // flash
        if (Application.platform == RuntimePlatform.FlashPlayer)
        {
            if (m_WebURL != string.Empty)
            {
                Application.OpenURL( m_WebURL );
            }
        }
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
