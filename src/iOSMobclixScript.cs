/*
 * Declares empty start, level-loaded and application-pause hooks; none of them does anything.
 */
using UnityEngine;

public class iOSMobclixScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}

    void OnLevelWasLoaded ( int levelIndex )
    {
    }

    void OnApplicationPause ( bool pause )
    {
    }
}
