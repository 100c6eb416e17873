/*
 * Moves the camera each frame toward either a rest position or a tracked object, with a shake that
 * fades out and a field of view that eases between a default and a tracking value. Start fixes the
 * rest position, shifts it when an object tagged AdManager exists, pulls the camera back 18 units
 * and subscribes to the camtrack and camshake messages. Those handlers only store the target or
 * add to the shake. Update applies them once the initial wait has run out.
 */
using UnityEngine;

public class CameraUpdateScript : MonoBehaviour {

    public Vector3 m_CamOrigin = Vector3.zero;
    private Vector3 m_ActualPos = Vector3.zero;

    private float m_SettleRate = 2.5f;
    private Vector3 m_CurrentShake = Vector3.zero;

    public float m_ShakeRate = 15.0f;
    private float m_ShakeMax = 2.0f;

    private float m_DefaultFov = 0.0f;
    private float m_DesiredFov = 30.0f;
    public float m_FovRate = 1.0f;
    private float m_CurrentTrackFov = 0.0f;

    private float m_TrackRate = 10.0f;
    public float m_TrackFov = 35.0f;

    private GameObject m_TrackingGob = null;

    // the amount of time to wait until update can start
    public float m_UpdateWaitTime = 2.5f;


	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        m_CamOrigin = transform.position;

        // if an ad manager exists
        if (GameObject.FindWithTag( "AdManager" ) != null)
        {
            // With an ad manager present, the rest position moves up 1 and back 2 on Android; on
            // other platforms it moves down 0.5 and back 5, and the camera turns -3 degrees about
            // its x axis.
            if (Application.platform == RuntimePlatform.Android)
            {
                m_CamOrigin += Vector3.up;
                m_CamOrigin += Vector3.forward * -2.0f;
            }
            else
            {
                // iOS / other
                m_CamOrigin += Vector3.up * -0.5f;
                m_CamOrigin += Vector3.forward * -5.0f;
                transform.Rotate( Vector3.right * -3.0f );
            }
        }

        // On screens narrower than 640 pixels the field of view becomes 30 divided by the aspect
        // ratio; for example, 480x320 gives 30 / 1.5 = 20.
        if (camera.pixelWidth < 640.0f)
        {
            camera.fieldOfView = m_DesiredFov / (camera.pixelWidth / camera.pixelHeight);
        }

        // This is read after the narrow-screen change, so that value is the one the camera returns
        // to when not tracking.
        m_DefaultFov = camera.fieldOfView;
        // m_ActualPos starts 18 units behind the current position rather than at m_CamOrigin, so
        // once the wait ends the camera glides forward to its rest position.
        transform.position = m_ActualPos = transform.position - Vector3.forward * 18.0f;        

        Messenger<GameObject>.AddListener( "camtrack", new Callback<GameObject>( OnCameraTrack ) );
        Messenger<Vector3>.AddListener( "camshake", new Callback<Vector3>( OnCameraShake ) );
	}


    /// <summary>
    /// Raises the camera track event.
    /// </summary>
    void OnCameraTrack ( GameObject trackObj )
    {
        m_TrackingGob = trackObj;
    }


    /// <summary>
    /// OnCameraShake event
    /// </summary>
    void OnCameraShake ( Vector3 shake )
    {
        // Shake impulses add up, and the sum is clamped to length m_ShakeMax; for example, (3,0,0)
        // plus (1,0,0) gives (4,0,0), which becomes (2,0,0).
        m_CurrentShake += shake;

        if (m_CurrentShake.magnitude > m_ShakeMax)
        {
            m_CurrentShake.Normalize();
            m_CurrentShake *= m_ShakeMax;
        }
    }


	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {

        // hold on movement until sometime in the future.
        if (m_UpdateWaitTime > 0.0f)
        {
            // Until this time, 2.5 seconds by default, runs out, the camera stays put, but
            // incoming track and shake messages are still stored.
            m_UpdateWaitTime -= Time.deltaTime;
            return;
        }


        // update tracking
        if (m_TrackingGob)
        {
            Vector3 vDist = m_TrackingGob.transform.position - transform.position;
            vDist.Normalize();
            // The follow speed scales with how far the target lies to the side: a target straight
            // ahead gives 0 and freezes the follow, while one directly left or right gives the
            // full m_TrackRate.
            float dot = Mathf.Abs( Vector3.Dot( vDist, transform.right ) );
            
            Vector3 desiredPos = m_TrackingGob.transform.position;
            // Only x and y follow the target; depth stays at the rest position's z, and shake is
            // neither applied nor decayed while tracking.
            desiredPos.z = m_CamOrigin.z;
            
            m_ActualPos = Vector3.Lerp( m_ActualPos, desiredPos, dot * m_TrackRate * Time.deltaTime );
            camera.fieldOfView = Mathf.Lerp( camera.fieldOfView, m_TrackFov, m_FovRate * Time.deltaTime );
        }
        else
        {
            // update shake
            m_CurrentShake = Vector3.Lerp( m_CurrentShake, Vector3.zero, m_SettleRate * Time.deltaTime );
            // The shake vector, fading toward zero, is scaled by a sine of time at m_ShakeRate, so
            // the camera swings back and forth through m_CamOrigin.
            m_ActualPos = Vector3.Lerp( m_ActualPos, m_CamOrigin + Mathf.Sin( Time.time * m_ShakeRate ) * m_CurrentShake, 5.0f * Time.deltaTime );
        
            // return to default FOV
            camera.fieldOfView = Mathf.Lerp( camera.fieldOfView, m_DefaultFov, m_FovRate * Time.deltaTime );
        }

        transform.position = m_ActualPos;
	}
}
