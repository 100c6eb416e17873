/*
 * Picks this bone graphic from the parent level-select button's level, or from an override name,
 * by counting how many of three bone-pickup PlayerPrefs ints are still zero, then uses that count
 * as an index into m_BoneTexture.
 */
using UnityEngine;

public class LevelSelectButtonBoneScript : MonoBehaviour {

    public string m_LevelNameOverride;
    public Texture[] m_BoneTexture;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        LevelSelectButtonScript buttonScript = transform.parent.GetComponent<LevelSelectButtonScript>();
        string levelName = buttonScript.m_LevelName;
        if (m_LevelNameOverride != string.Empty)
        {
            levelName = m_LevelNameOverride;
        }

        int numbones = 0;
        // Unset prefs read as 0, so a level never played counts all three.
        if (PlayerPrefs.GetInt( levelName + "DogPile_Pref_BonePickups0" ) == 0)
        {
            numbones++;
        }
        if (PlayerPrefs.GetInt( levelName + "DogPile_Pref_BonePickups1" ) == 0)
        {
            numbones++;
        }
        if (PlayerPrefs.GetInt( levelName + "DogPile_Pref_BonePickups2" ) == 0)
        {
            numbones++;
        }
		
        // The count runs from 0 to 3; for example, one nonzero pickup pref gives 2. With too few
        // textures for that index, the current texture is kept.
        if (m_BoneTexture.Length > numbones)
        {
            guiTexture.texture = m_BoneTexture[numbones];
        }
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
