using System.Collections.Generic;
/// <summary>
/// Shows a leaderboard button with a signed-in or signed-out texture, visible only in listed
/// scenes, and posts stage scores to GameServices. Start adds a click script, finds the load
/// manager by tag, shows the signed-out texture and begins sign-in; OnLoggedIn then swaps the
/// texture. OnHighScoreUpdate posts the combined stage score, and a click plays a sound and opens
/// the tables.
/// </summary>
public class OnlineTablesManagerScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture m_LoggedInTexture;
    public UnityEngine.Texture m_LoggedOutTexture;
    private bool m_LoggedIn;
    public string[] m_ShowInLevelNameList;
    private LoadManagerScript m_LoadManager;
    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
        base.gameObject.AddComponent("ButtonClickScript");
        UnityEngine.GameObject loadManagerObject = UnityEngine.GameObject.FindWithTag("LoadManager");
        if (loadManagerObject)
        {
            this.m_LoadManager = loadManagerObject.GetComponent<LoadManagerScript>();
        }
        base.guiTexture.texture = this.m_LoggedOutTexture;
        GameServices.SignIn(this.OnLoggedIn);
        this.UpdateTextureState();
    }
    private void OnDisable()
    {
    }
    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
        }
    }
    private void UpdateTextureState()
    {
        // The button stays hidden unless the current scene name exactly equals an entry in the
        // list; this is re-checked after every load.
        base.guiTexture.enabled = false;
        foreach (string levelName in this.m_ShowInLevelNameList)
        {
            if (UnityEngine.Application.loadedLevelName == levelName)
            {
                base.guiTexture.enabled = true;
                break;
            }
        }
    }
    private string PrefixTable()
    {
        return "DP_";
    }
    private void OnPlayerAuthenticated()
    {
    }
    private void OnScoresLoaded(List<UnityEngine.Object> scores)
    {
    }
    public void OnHighScoreUpdate()
    {
        // If no load manager was found at start, no score is posted.
        if (this.m_LoadManager)
        {
            string stageName;
            int combinedStageScore = this.m_LoadManager.GetCombinedStageScore(UnityEngine.Application.loadedLevelName, out stageName);
            // The table name is "DP_" plus the stage name, e.g. "DP_Park". A level outside any
            // stage posts 0 to "DP_".
            GameServices.PostScore(this.PrefixTable() + stageName, combinedStageScore);
        }
    }
    private void OnLevelWasLoaded(int levelIndex)
    {
        this.UpdateTextureState();
    }
    private void OnLoggedIn()
    {
        base.guiTexture.texture = this.m_LoggedInTexture;
    }
    private void OnLoggedOut()
    {
        base.guiTexture.texture = this.m_LoggedOutTexture;
    }
    private void OnButtonClick()
    {
        Messenger.Broadcast("buttonclicksound");
        GameServices.ShowTables();
    }
    private void Update()
    {
    }
}
