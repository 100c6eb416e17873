using UnityEngine;

/// <summary>
/// Turns a press and release on this object's GUITexture, or a child's, into an OnButtonClick
/// message, shrinking the button while it is held.
/// </summary>
public class ButtonClickScript : MonoBehaviour {

    /// <summary>
    /// None goes to Pressed on a press over the button, and Pressed goes to Released when the press
    /// ends. Released sends the click and returns to None in the same Update.
    /// </summary>
    private enum ButtonClickState
    {
        EBCS_None,
        EBCS_Pressed,
        EBCS_Released
    }

    // can we click
    private bool m_CanClick = true;

    // set to use allow hardware button to click this button
    private bool m_HardwareBackButton = false;
    
    // set to true if we will only accept pressed.
    private bool m_OnlyAllowPress = false;
    
    // the current button click state
    private ButtonClickState m_ButtonClickState = ButtonClickState.EBCS_None;
    
    // used to give illusion of button depressing on screen
    private Vector3 m_DesiredScale = Vector3.zero;
    
    // default button scale
    private Vector3 m_DefaultScale = Vector3.zero;
    
    // scale when button is clicked
    private Vector3 m_PressedScale = Vector3.zero;


	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        m_ButtonClickState = ButtonClickState.EBCS_None;
        m_DesiredScale = m_DefaultScale = transform.localScale;
        // Pressed scale is absolute, not a fraction of the default scale.
        m_PressedScale = new Vector3( 0.05f, 0.05f, 1.0f );
	}


    /// <summary>
    /// On enable hook function.
    /// </summary>
    void OnEnable ()
    {
        // Added in OnEnable and removed in OnDisable; any "loadlevel" blocks every click until the
        // next level has loaded.
        Messenger<string>.AddListener( "loadlevel", new Callback<string>( OnLoadLevel ) );
    }


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
        Messenger<string>.RemoveListener( "loadlevel", new Callback<string>( OnLoadLevel ) );
    }


    /// <summary>
    /// Raises the load level event.
    /// </summary>
    void OnLoadLevel ( string levelName )
    {
        m_CanClick = false;
    }


    /// <summary>
    /// called when a level is loaded.
    /// </summary>
    void OnLevelWasLoaded ( int levelIndex )
    {
        m_CanClick = true;
    }


    /// <summary>
    /// Sets the hardware back button.
    /// </summary>
    public void SetHardwareBackButton ()
    {
        m_HardwareBackButton = true;
    }


    /// <summary>
    /// function to only allow presse instead of down / up.
    /// </summary>
    public void OnlyAllowPress ( bool onlypress = true )
    {
        m_OnlyAllowPress = onlypress;
    }


    /// <summary>
    /// Function used as an exra button click check, since layering the scene graph sometimes doesnt work 100%.
    /// </summary>
    private bool CheckGUIHit ( Vector3 clickPos )
    {
        bool bHitGui = false;
        // Own texture is tested first and children only on a miss; a disabled texture never counts
        // as a hit.
        if (guiTexture)
        {
            bHitGui = guiTexture.enabled && guiTexture.HitTest( clickPos );
        }

        // check our children.
        if ( !bHitGui )
        {
            foreach (Transform child in transform)
            {
                if ( child.guiTexture )
                {
                    bHitGui = child.guiTexture.enabled && child.guiTexture.HitTest( clickPos );
                }

                if (bHitGui)
                {
                    break;
                }
            }            
        }

        return bHitGui;
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
        if (m_CanClick)
        {
            // check hardware back button.
            if ( (guiTexture == null || (guiTexture && guiTexture.enabled)) && m_HardwareBackButton )
            {
                if (Input.GetButtonDown( "Back" ))
                {
                    gameObject.SendMessage( "OnButtonClick", SendMessageOptions.DontRequireReceiver );
                }
            }


            // check touches for mobile
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android)
            {
                // loop over all touches.
                for ( int i = 0; i < Input.touchCount; ++i )
                {
                    // check GUI.
                    bool bHitGui = CheckGUIHit( Input.GetTouch( i ).position );

                    // Touches share one state, so a later touch in the same frame can undo what an
                    // earlier one set.
                    bool bClicked = false;
                    if (m_OnlyAllowPress)
                    {
                        // down only allowed after released.
                        if (m_ButtonClickState != ButtonClickState.EBCS_Pressed)
                        {
                            // Press-only needs a touch that begins this frame; once pressed,
                            // holding keeps it pressed. A touch that slides onto the button never
                            // starts a press.
                            bClicked = Input.GetTouch( i ).phase == TouchPhase.Began;
                        }
                        else
                        {
                            bClicked = Input.GetTouch( i ).phase == TouchPhase.Moved ||
                                       Input.GetTouch( i ).phase == TouchPhase.Stationary;
                        }
                    }
                    else
                    {
                        bClicked = Input.GetTouch( i ).phase == TouchPhase.Began ||
                                   Input.GetTouch( i ).phase == TouchPhase.Moved ||
                                   Input.GetTouch( i ).phase == TouchPhase.Stationary;
                    }


                    // set as down - have not released
                    if (m_ButtonClickState != ButtonClickState.EBCS_Pressed && bClicked && bHitGui)
                    {
                        m_ButtonClickState = ButtonClickState.EBCS_Pressed;
                        m_DesiredScale = m_PressedScale;
                    }
                    else if (m_ButtonClickState == ButtonClickState.EBCS_Pressed && !bClicked)
                    {
                        // mark as released
                        m_ButtonClickState = ButtonClickState.EBCS_Released;
                        m_DesiredScale = m_DefaultScale;
                    }
                    else if ( m_ButtonClickState != ButtonClickState.EBCS_None && !bHitGui )
                    {                        
                        // not pressed or released - so reset state
                        m_ButtonClickState = ButtonClickState.EBCS_None;
                        m_DesiredScale = m_DefaultScale;
                    }
                }
            }
            else
            {
                // check GUI.
                bool bHitGui = CheckGUIHit( Input.mousePosition );
                
                // Holding Fire1 counts as pressed; with press-only, only the frame it goes down
                // starts a press.
                bool bClicked = Input.GetButton( "Fire1" );
                if (m_OnlyAllowPress && m_ButtonClickState != ButtonClickState.EBCS_Pressed)
                {
                    bClicked = Input.GetButtonDown( "Fire1" );
                }

                // set as down - have not released
                if ( m_ButtonClickState != ButtonClickState.EBCS_Pressed && bClicked && bHitGui)
                {
                    m_ButtonClickState = ButtonClickState.EBCS_Pressed;
                    m_DesiredScale = m_PressedScale;               
                }
                else if (m_ButtonClickState == ButtonClickState.EBCS_Pressed && !bClicked)
                {                                   
                    // mark as released
                    m_ButtonClickState = ButtonClickState.EBCS_Released;
                    m_DesiredScale = m_DefaultScale;                    
                }
                else if (m_ButtonClickState != ButtonClickState.EBCS_None && !bHitGui)
                {                
                    // not pressed or released - so reset state
                    m_ButtonClickState = ButtonClickState.EBCS_None;
                    m_DesiredScale = m_DefaultScale;
                }
            }


            // depress button
            if (Time.timeScale <= 0.0f)
            {
                transform.localScale = m_DesiredScale;
            }
            else
            { 
                // At 60 fps a factor of 25 per second closes about 42% of the gap each frame.
                transform.localScale = Vector3.Lerp( transform.localScale, m_DesiredScale, 25.0f * Time.deltaTime );
            }          


            // we was just released, but set to this in case its not hit 100% this frame
            if ( m_ButtonClickState == ButtonClickState.EBCS_Released)
            {                
                gameObject.SendMessage( "OnButtonClick", SendMessageOptions.DontRequireReceiver );
                m_ButtonClickState = ButtonClickState.EBCS_None;
            }
        }
	}
}
