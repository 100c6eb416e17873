using System;
using UnityEngine;

/// <summary>
/// Shows the texture listed for the player pref's current value.
/// </summary>
public class GUITextureFromPlayerPrefScript : MonoBehaviour {

    [Serializable]
    public class PrefTextureInfo
    {
        public string m_PrefValue;
        public Texture m_Texture;
    }

    // the playerpref to follow
    public string m_PlayerPref;

    // a texture for each value
    public GUITextureFromPlayerPrefScript.PrefTextureInfo[] m_PrefTextureList;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        UpdateForPref();
	}


    /// <summary>
    /// Sets the texture listed for the pref's current value.
    /// </summary>
    public void UpdateForPref ()
    {
        string prefValue = PlayerPrefs.GetString( m_PlayerPref );
        foreach (GUITextureFromPlayerPrefScript.PrefTextureInfo info in m_PrefTextureList)
        {
            if (info.m_PrefValue == prefValue)
            {
                guiTexture.texture = info.m_Texture;
                break;
            }
        }
    }
}
