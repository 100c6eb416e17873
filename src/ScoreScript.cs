using UnityEngine;

/// <summary>
/// Adds up the round's score and dogs matched, and keeps the level's best score at a won round.
/// </summary>
public class ScoreScript : MonoBehaviour {

    // points for each ball matched
    public int m_MatchPoints = 100;

    // the round's score
    private int m_TotalScore = 0;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        Messenger<GameObject>.AddListener( "matched", new Callback<GameObject>( OnMatched ) );
        Messenger<bool>.AddListener( "roundend", new Callback<bool>( OnRoundEnd ) );
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        Messenger<GameObject>.RemoveListener( "matched", new Callback<GameObject>( OnMatched ) );
        Messenger<bool>.RemoveListener( "roundend", new Callback<bool>( OnRoundEnd ) );
    }


    /// <summary>
    /// Raises the matched event.
    /// </summary>
    void OnMatched ( GameObject matchedGob )
    {
        m_TotalScore += m_MatchPoints;
        EncryptedPlayerPrefs.SetInt( "DogPile_Pref_RoundDogsMatched", EncryptedPlayerPrefs.GetInt( "DogPile_Pref_RoundDogsMatched", 0 ) + 1 );
    }


    /// <summary>
    /// Raises the round end event; a new best score goes to the online tables too.
    /// </summary>
    void OnRoundEnd ( bool success )
    {
        string highScorePref = Application.loadedLevelName + "_HighScore";
        if (success && m_TotalScore > PlayerPrefs.GetInt( highScorePref, 0 ))
        {
            PlayerPrefs.SetInt( highScorePref, m_TotalScore );

            GameObject onlineTables = GameObject.FindWithTag( "OnlineTablesManager" );
            if (onlineTables)
            {
                onlineTables.GetComponent<OnlineTablesManagerScript>().OnHighScoreUpdate();
            }
        }
    }


    /// <summary>
    /// Gets the round's score.
    /// </summary>
    public int GetTotalScore ()
    {
        return m_TotalScore;
    }
}
