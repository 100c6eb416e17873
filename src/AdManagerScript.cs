using UnityEngine;

public class AdManagerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Survives scene loads, unlike the scene's other objects.
        GameObject.DontDestroyOnLoad( transform.gameObject );
	}

	void OnLevelWasLoaded ( int levelIndex )
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
