using UnityEngine;

/// <summary>
/// A ball that is matched, once, when it collides with a ball of its own tag.
/// </summary>
public class MatchBallScript : MonoBehaviour {

    // has this ball been matched
    private bool m_Matched = false;

    /// <summary>
    /// Raises the collision enter event.
    /// </summary>
    void OnCollisionEnter ( Collision collision )
    {
        if (!m_Matched && collision.gameObject.tag == gameObject.tag)
        {
            m_Matched = true;
            Messenger<GameObject>.Broadcast( "matched", gameObject );
        }
    }


    /// <summary>
    /// Whether this ball has been matched.
    /// </summary>
    public bool CanCollisionMatch ()
    {
        return m_Matched;
    }
}
