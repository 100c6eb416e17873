using UnityEngine;

public class PauseButtonScript : MonoBehaviour {

    public bool m_HardwareBackButton = false;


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

        ButtonClickScript buttonClickTwo = this.gameObject.GetComponent<ButtonClickScript>();
        // Pause needs a fresh press; a touch that moves onto the button does not count.
        buttonClickTwo.OnlyAllowPress( true );


        Messenger<bool>.AddListener( "roundend", new Callback<bool>( OnRoundEnd ) );
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        Messenger<bool>.RemoveListener( "roundend", new Callback<bool>( OnRoundEnd ) );
    }


    /// <summary>
    /// Raises the round end event.
    /// </summary>
    void OnRoundEnd ( bool success )
    {
        // Hiding the texture stops both touch hits and the back button in ButtonClickScript.
        // Disabling runs OnDisable, which drops the listener.
        guiTexture.enabled = false;
        this.enabled = false;
    }



	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        Messenger.Broadcast( "buttonclicksound" );
        Messenger.Broadcast( "togglepause" );
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
