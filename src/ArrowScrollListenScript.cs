using UnityEngine;

/// <summary>
/// Slides this object along x toward a clamped target and saves that target per scene, so the
/// position survives reloads.
/// </summary>
public class ArrowScrollListenScript : MonoBehaviour {

    public float m_MinOffset = -1.5f;

    // offset rate.
	public float m_ScrollRate = 5.0f;

    private float m_MaxOffset = 0.0f;               // max offset =  original x position


    // desired offset icon moves towards
    private float m_DesiredOffset = 0.0f;


    // offsets being broadcased this frame
    private float m_CurrentScrollRate = 0.0f;


    // the button to disable when scrolling
    private ButtonClickScript m_ButtonClick;


	/// <summary>
    /// Use this for initialization.
	/// </summary>
	void Start() {

        // add us as a scroll listener.
        Messenger<float>.AddListener( "arrowscroll", new Callback<float>( OnArrowScroll ) );

        m_MaxOffset = transform.position.x;
        // The minimum is relative to the start x. For example, a start of 2.0 with -1.5 allows x
        // from 0.5 up to 2.0.
        m_MinOffset = m_MaxOffset + m_MinOffset;

        // Key is built from the scene name and this object's string form; with nothing saved, the
        // current x is used.
        m_DesiredOffset = PlayerPrefs.GetFloat( "DogPile_Pref_" + Application.loadedLevelName + this + "1.4", transform.position.x );
        Vector3 vNewPos = transform.position;
        vNewPos.x = m_DesiredOffset;
        // A lerp factor of 1 snaps straight to the restored x.
        transform.position = Vector3.Lerp( transform.position, vNewPos, 1.0f );
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        // remove this as a scroll listener
        Messenger<float>.RemoveListener( "arrowscroll", new Callback<float>( OnArrowScroll ) );
    }


    /// <summary>
    /// Raises the arrow scroll event.
    /// </summary>
    void OnArrowScroll ( float offset )
    {
        // Each arrow press moves the target, kept between the minimum and the start x.
        m_DesiredOffset = Mathf.Max( m_MinOffset, Mathf.Min( m_MaxOffset, m_DesiredOffset + offset ) );
        
        
        // save this to registry
        PlayerPrefs.SetFloat( "DogPile_Pref_" + Application.loadedLevelName + this + "1.4", m_DesiredOffset );

        // disable button
        m_ButtonClick = GetComponent<ButtonClickScript>();
        if ( m_ButtonClick )
        {
            // Clicks stay off while moving; Update turns them back on.
            m_ButtonClick.enabled = false;
        }
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
        // build desired offset
        Vector3 vNewPos = transform.position;
        vNewPos.x = m_DesiredOffset;

        // re-enable button
        if ( m_ButtonClick )
        {
            // Clickable again only once within 0.01 of the target x.
            m_ButtonClick.enabled = Mathf.Abs( transform.position.x - vNewPos.x ) < 0.01f;
        }

        // lerp towards desired offset
        transform.position = Vector3.Lerp( transform.position, vNewPos, m_ScrollRate * Time.deltaTime );
	}
}
