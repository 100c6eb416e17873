using UnityEngine;

public class QuitButtonScript : MonoBehaviour {

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        this.gameObject.AddComponent( "ButtonClickScript" );

        ButtonClickScript buttonClick = this.gameObject.GetComponent<ButtonClickScript>();
        buttonClick.SetHardwareBackButton();
        

        // On iOS the button is hidden, which also blocks the back button, and clicks there never
        // quit.
        if (guiTexture && 
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            guiTexture.enabled = false;
        }
	}


	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Application.Quit();
        }
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
