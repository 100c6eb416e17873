using UnityEngine;

/// <summary>
/// Counts the round time down from "roundstart" until "roundend", and broadcasts "timerup" once
/// when it runs out.
/// </summary>
public class TimerScript : MonoBehaviour {

    // the round time in seconds
    public float m_RoundTime = 60.0f;

    // the time left in the round
    private float m_TimeRemaining = 0.0f;

    // are we counting down
    private bool m_Counting = false;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        m_TimeRemaining = m_RoundTime;

        Messenger.AddListener( "roundstart", new Callback( OnRoundStart ) );
        Messenger<bool>.AddListener( "roundend", new Callback<bool>( OnRoundEnd ) );
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        Messenger.RemoveListener( "roundstart", new Callback( OnRoundStart ) );
        Messenger<bool>.RemoveListener( "roundend", new Callback<bool>( OnRoundEnd ) );
    }


    /// <summary>
    /// Raises the round start event.
    /// </summary>
    void OnRoundStart ()
    {
        m_TimeRemaining = m_RoundTime;
        m_Counting = true;
    }


    /// <summary>
    /// Raises the round end event.
    /// </summary>
    void OnRoundEnd ( bool success )
    {
        m_Counting = false;
    }


    /// <summary>
    /// Gets the time left in the round.
    /// </summary>
    public float GetTimeRemaining ()
    {
        return m_TimeRemaining;
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
        if (m_Counting)
        {
            m_TimeRemaining = Mathf.Max( 0.0f, m_TimeRemaining - Time.deltaTime );
            if (m_TimeRemaining <= 0.0f)
            {
                m_Counting = false;
                Messenger.Broadcast( "timerup" );
            }
        }
	}
}
