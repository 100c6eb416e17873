/*
 * Makes a GUI texture into a button that broadcasts a loadlevel message for m_LevelName. Awake
 * locks it when the prerequisite level named by the LoadManager has not been stored as 1 in
 * PlayerPrefs, and then shows Lock-tagged children or hides the button. Start adds the
 * ButtonClickScript that later sends OnButtonClick, and sets its back-button and press-only modes.
 */
using UnityEngine;

public class LevelSelectButtonScript : MonoBehaviour {

    private bool m_CanClick = true;

    public bool m_HardwareBackButton = false;

    public bool m_OnlyAllowPress = false;

    public string m_LevelName;


	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
	    this.gameObject.AddComponent( "ButtonClickScript" );


        if (m_HardwareBackButton)
        {
            ButtonClickScript buttonClick = this.gameObject.GetComponent<ButtonClickScript>();
            buttonClick.SetHardwareBackButton();
        }

        if (m_OnlyAllowPress)
        {
            ButtonClickScript buttonClick = this.gameObject.GetComponent<ButtonClickScript>();
            buttonClick.OnlyAllowPress( true );
        }
	}


    /// <summary>
    /// Sets a value indicating whether this button can be clicked.
    /// </summary>
    public void SetCanClick ( bool canClick )
    {
        m_CanClick = canClick;
    }


	void Awake () {
        bool foundLockChild = false;
        bool locked = false;

        GameObject loadManagerObj = GameObject.FindWithTag( "LoadManager" );
        if (loadManagerObj)
        {
            LoadManagerScript loadManager = loadManagerObj.GetComponent<LoadManagerScript>();

            string prereq = loadManager.GetRequiredLevel( m_LevelName );
            if (prereq != string.Empty)
            {
                // An empty prerequisite leaves the button unlocked; otherwise the prerequisite
                // name itself is the PlayerPrefs key that must hold 1.
                locked = PlayerPrefs.GetInt( prereq ) != 1;

                foreach (Transform child in transform)
                {
                    if (child.tag == "Lock")
                    {
                        foundLockChild = true;
                        // Lock children are visible only while locked, so an unlocked button hides
                        // them.
                        child.guiTexture.enabled = locked;
                    }
                }
            }
        }

        // A locked button refuses clicks even though ButtonClickScript still detects presses on
        // it.
        m_CanClick = !locked;

        if (locked && !foundLockChild)
        {
            // A locked button with no Lock child is hidden entirely, and OnButtonClick also
            // rejects a hidden texture.
            guiTexture.enabled = false;
        }
	}


    /// <summary>
    /// Button clicked callback.
    /// </summary>
    void OnButtonClick ()
    {
        if (m_CanClick && (guiTexture.enabled))
        {
            // This is cleared before broadcasting, so repeated clicks load the level only once.
            m_CanClick = false;

            Messenger<string>.Broadcast( "loadlevel", m_LevelName );
            Messenger.Broadcast( "buttonclicksound" );

            // The click is forwarded to the other components on this object; coming back into this
            // method does nothing because m_CanClick is already false.
            gameObject.SendMessage( "OnButtonClick", SendMessageOptions.DontRequireReceiver );
        }
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
