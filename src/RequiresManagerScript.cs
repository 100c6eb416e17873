using UnityEngine;

public class RequiresManagerScript : MonoBehaviour {

    public string m_ManagerTag;

    private float m_RefreshTimer = 0.0f;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
        RefreshManagerCheck();
	}


    /// <summary>
    /// Function to refresh the existance of the manager.
    /// </summary>
    void RefreshManagerCheck ()
    {
        GameObject managerObj = m_ManagerTag != string.Empty ? GameObject.FindWithTag( m_ManagerTag ) : null;
        // Hides the button when no manager has this tag; only the IAP branch below can show it
        // again.
        if (m_ManagerTag != string.Empty && managerObj == null)
        {
            guiTexture.enabled = false;
        }

        if (managerObj && m_ManagerTag == "IAPManager")
        {
            // With an IAP manager, this check repeats every 2 seconds, showing the button only
            // while purchases can be made.
            m_RefreshTimer = 2.0f;

            IAPManagerScript iapmanager = managerObj.GetComponent<IAPManagerScript>();
            if (!iapmanager.IAPCanMakePurchases())
            {
                guiTexture.enabled = false;
            }
            else
            {
                guiTexture.enabled = true;
            }
        }
    }


	/// <summary>
	/// On the application pause event.
	/// </summary>
	void OnApplicationPause ( bool pause ) {
        // Rechecked when the app resumes.
        if (!pause)
        {
            RefreshManagerCheck();
        }
	}

	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
        if (m_RefreshTimer > 0.0f)
        {
            m_RefreshTimer -= Time.deltaTime;
            if (m_RefreshTimer <= 0.0f)
            {
                RefreshManagerCheck();
            }
        }
	}
}
