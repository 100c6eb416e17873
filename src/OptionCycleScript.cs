using UnityEngine;

public class OptionCycleScript : MonoBehaviour {

    // list of options
    public string[] m_OptionsList = new string[] { "On", "Off" };

    // the playerpref in which to store option
    public string m_PlayerPref;

    // the current option
    private string m_CurrentOption;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        this.gameObject.AddComponent( "ButtonClickScript" );

        // get playerpref
        m_CurrentOption = PlayerPrefs.GetString( m_PlayerPref );
    }


	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        // loop over options
        for ( int i = 0; i < m_OptionsList.Length; ++i )
        {
            if (m_OptionsList[i] == m_CurrentOption)
            {
                // Wraps past the last entry; with On/Off, a click on Off goes back to On.
                if (i + 1 >= m_OptionsList.Length)
                {
                    m_CurrentOption = m_OptionsList[0];
                }
                else
                {
                    m_CurrentOption = m_OptionsList[i + 1];
                }

                
                // write new option
                PlayerPrefs.SetString( m_PlayerPref, m_CurrentOption );

                // have guitexture change
                this.GetComponent<GUITextureFromPlayerPrefScript>().UpdateForPref();

                // tell the rest of the world
                Messenger.Broadcast( "optioncycle" + m_PlayerPref );

                break;
            }
        }


        Messenger.Broadcast( "buttonclicksound" );
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
