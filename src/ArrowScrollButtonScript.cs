using UnityEngine;

public class ArrowScrollButtonScript : MonoBehaviour {

	public float m_ScrollOffset = 0.0f;
	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        this.gameObject.AddComponent( "ButtonClickScript" );
	}


    /// <summary>
    /// On disable hook function.
    /// </summary>
    void OnDisable ()
    {
    }


	/// <summary>
	/// Button clicked callback.
	/// </summary>
	void OnButtonClick ()
	{
        // Listeners add this offset to their desired x, so its sign sets the scroll direction.
        Messenger<float>.Broadcast( "arrowscroll", m_ScrollOffset );
        Messenger.Broadcast( "buttonclicksound" );
	}


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
	
	}
}
