using System;
/// <summary>
/// Turns "loadlevel" requests into scene loads behind a fade and loading screen, and holds the
/// stage and level progression table. It persists across scenes. OnLoadLevel resolves the name
/// aliases, sets up the child GUI textures (background and tutorial) and starts a 0.15-second
/// delay. Update then begins the async load, freezes time and fades the children toward the target
/// alpha. OnLevelWasLoaded sets that target back to 0 so the screen fades out. The table answers
/// next-level, required-level and stage-score queries by searching in order, and each successful
/// round clears one bone-pickup flag on every other level.
/// </summary>
public class LoadManagerScript : UnityEngine.MonoBehaviour
{
    [Serializable]
    public class LevelProgressionInfo
    {
        public string m_LevelName;
        public string m_NextLevelName;
    }
    [Serializable]
    public class StageProgressionInfo
    {
        public string m_StageName;
        public LoadManagerScript.LevelProgressionInfo[] m_LevelProgressionList;
    }
    [Serializable]
    public class LoadTextureInfo
    {
        public string m_LoadedLevelPrefix;
        public UnityEngine.Texture m_LoadTexture;
    }
    private string m_LastLoadLevelName = string.Empty;
    /// <summary>
    /// A non-empty value means a load is pending; Update clears it when the load starts.
    /// </summary>
    private string m_LoadLevelName = string.Empty;
    private float m_LoadLevelTimer;
    public LoadManagerScript.StageProgressionInfo[] m_StageProgressionList;
    /// <summary>
    /// Used as the MoveTowards step per frame with no time factor, so at 15 the alpha jumps from 0
    /// to 1 in a single frame.
    /// </summary>
    public float m_FadeRate = 15f;
    private float m_CurrentFadeAlpha;
    private float m_DesiredFadeAlpha;
    public LoadManagerScript.LoadTextureInfo[] m_LoadTextureList;
    public UnityEngine.Texture[] m_TutorialTextureList;
    public UnityEngine.Texture[] m_WebTutorialTextureList;
    /// <summary>
    /// Target of the "LeaveStore" alias, updated to the last of four menu scenes visited.
    /// </summary>
    private string m_LeaveStoreMenuLevel = "DogPile_Menu_MainMenu";
    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
        Messenger<string>.AddListener("loadlevel", new Callback<string>(this.OnLoadLevel));
        Messenger<bool>.AddListener("roundend", new Callback<bool>(this.OnRoundEnd));
    }
    private void OnLoadLevel(string levelName)
    {
        // Gives the fade a short head start; Update counts it down with scaled deltaTime.
        this.m_LoadLevelTimer = 0.15f;
        this.m_LoadLevelName = levelName;
        // Aliases map to real scenes: "ReplayLast" and "NextLevel" use the last level saved at
        // round start. Any other name passes through unchanged.
        if (this.m_LoadLevelName == "LevelSelect")
        {
            this.m_LoadLevelName = UnityEngine.PlayerPrefs.GetString("DogPile_Pref_LastLevelSelect");
        }
        else if (this.m_LoadLevelName == "Replay" || this.m_LoadLevelName == "Retry")
        {
            this.m_LoadLevelName = UnityEngine.Application.loadedLevelName;
        }
        else if (this.m_LoadLevelName == "ReplayLast")
        {
            this.m_LoadLevelName = UnityEngine.PlayerPrefs.GetString("DogPile_Pref_LastLevel");
        }
        else if (this.m_LoadLevelName == "NextLevel")
        {
            this.m_LoadLevelName = this.GetNextLevel(UnityEngine.PlayerPrefs.GetString("DogPile_Pref_LastLevel"));
        }
        else if (this.m_LoadLevelName == "LeaveStore")
        {
            this.m_LoadLevelName = this.m_LeaveStoreMenuLevel;
        }
        // The last matching entry wins; if two prefixes both occur in the target name, the later
        // entry's texture is used. It stays null when nothing matches.
        UnityEngine.Texture texture = null;
        foreach (LoadManagerScript.LoadTextureInfo loadTextureInfo in this.m_LoadTextureList)
        {
            if (this.m_LoadLevelName.IndexOf(loadTextureInfo.m_LoadedLevelPrefix) != -1)
            {
                texture = loadTextureInfo.m_LoadTexture;
            }
        }
        this.m_DesiredFadeAlpha = 1f;
        // Every child starts at alpha 0 and Update fades it toward the desired alpha of 1.
        foreach (UnityEngine.Transform child in base.transform)
        {
            this.m_CurrentFadeAlpha = 0f;
            this.UpdateAlpha(child, this.m_CurrentFadeAlpha);
            // The background is switched on only when a texture matched; otherwise it keeps its
            // previous texture and enabled state.
            if (child.tag == "LoadBackground" && texture)
            {
                child.guiTexture.texture = texture;
                child.guiTexture.enabled = true;
            }
            else if (child.tag == "LoadTutorial")
            {
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer)
                {
                    // Range(int, int) excludes its upper bound, so any index can be picked; the
                    // list must not be empty.
                    child.guiTexture.texture = this.m_WebTutorialTextureList[UnityEngine.Random.Range(0, this.m_WebTutorialTextureList.Length)];
                }
                else
                {
                    child.guiTexture.texture = this.m_TutorialTextureList[UnityEngine.Random.Range(0, this.m_TutorialTextureList.Length)];
                }
                // The tutorial is shown only when going from a menu scene to a non-menu scene
                // whose name contains "_Level", although a texture is assigned in every case.
                child.guiTexture.enabled = (UnityEngine.Application.loadedLevelName.IndexOf("DogPile_Menu") != -1 && this.m_LoadLevelName.IndexOf("DogPile_Menu") == -1 && this.m_LoadLevelName.IndexOf("_Level") != -1);
            }
        }
    }
    private void OnRoundEnd(bool success)
    {
        // For each level except the current one, clears the first of the three bone-pickup flags
        // found set to 1. A level with slots 0 and 1 set loses slot 0 now and slot 1 after the
        // next successful round.
        if (success && this.m_StageProgressionList.Length > 0)
        {
            foreach (LoadManagerScript.StageProgressionInfo stage in this.m_StageProgressionList)
            {
                if (stage.m_LevelProgressionList.Length > 0)
                {
                    foreach (LoadManagerScript.LevelProgressionInfo level in stage.m_LevelProgressionList)
                    {
                        if (level.m_LevelName != UnityEngine.Application.loadedLevelName)
                        {
                            if (UnityEngine.PlayerPrefs.GetInt(level.m_LevelName + "DogPile_Pref_BonePickups0") == 1)
                            {
                                UnityEngine.PlayerPrefs.SetInt(level.m_LevelName + "DogPile_Pref_BonePickups0", 0);
                            }
                            else if (UnityEngine.PlayerPrefs.GetInt(level.m_LevelName + "DogPile_Pref_BonePickups1") == 1)
                            {
                                UnityEngine.PlayerPrefs.SetInt(level.m_LevelName + "DogPile_Pref_BonePickups1", 0);
                            }
                            else if (UnityEngine.PlayerPrefs.GetInt(level.m_LevelName + "DogPile_Pref_BonePickups2") == 1)
                            {
                                UnityEngine.PlayerPrefs.SetInt(level.m_LevelName + "DogPile_Pref_BonePickups2", 0);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A reverse lookup that returns the level whose next level is levelName, i.e. its
    /// prerequisite. Menu scenes and levels that nothing points to, such as a first level, give an
    /// empty string; "NextLevel" is first resolved from the current scene.
    /// </summary>
    public string GetRequiredLevel(string levelName)
    {
        if (levelName.IndexOf("DogPile_Menu") != -1)
        {
            return string.Empty;
        }
        if (levelName == "NextLevel")
        {
            levelName = this.GetNextLevel(UnityEngine.Application.loadedLevelName);
        }
        if (this.m_StageProgressionList.Length > 0)
        {
            foreach (LoadManagerScript.StageProgressionInfo stage in this.m_StageProgressionList)
            {
                if (stage.m_LevelProgressionList.Length > 0)
                {
                    foreach (LoadManagerScript.LevelProgressionInfo level in stage.m_LevelProgressionList)
                    {
                        if (level.m_NextLevelName == levelName)
                        {
                            return level.m_LevelName;
                        }
                    }
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the first match in stage and level order, or an empty string when levelName is not
    /// listed.
    /// </summary>
    public string GetNextLevel(string levelName)
    {
        if (this.m_StageProgressionList.Length > 0)
        {
            foreach (LoadManagerScript.StageProgressionInfo stage in this.m_StageProgressionList)
            {
                if (stage.m_LevelProgressionList.Length > 0)
                {
                    foreach (LoadManagerScript.LevelProgressionInfo level in stage.m_LevelProgressionList)
                    {
                        if (level.m_LevelName == levelName)
                        {
                            return level.m_NextLevelName;
                        }
                    }
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Finds the stage holding levelName and adds up the "_HighScore" pref of every level in it,
    /// e.g. 120 + 300 + 0 = 420. For an unlisted level it returns 0 and an empty stage name.
    /// </summary>
    public int GetCombinedStageScore(string levelName, out string stageName)
    {
        stageName = string.Empty;
        int totalScore = 0;
        bool found = false;
        if (this.m_StageProgressionList.Length > 0)
        {
            foreach (LoadManagerScript.StageProgressionInfo stage in this.m_StageProgressionList)
            {
                if (stage.m_LevelProgressionList.Length > 0)
                {
                    foreach (LoadManagerScript.LevelProgressionInfo level in stage.m_LevelProgressionList)
                    {
                        if (level.m_LevelName == levelName)
                        {
                            found = true;
                            // This break leaves only the inner loop; found is then checked once
                            // per stage.
                            break;
                        }
                    }
                    if (found)
                    {
                        stageName = stage.m_StageName;
                        foreach (LoadManagerScript.LevelProgressionInfo stageLevel in stage.m_LevelProgressionList)
                        {
                            totalScore += UnityEngine.PlayerPrefs.GetInt(stageLevel.m_LevelName + "_HighScore", 0);
                        }
                        break;
                    }
                }
            }
        }
        return totalScore;
    }
    private void OnLevelWasLoaded(int levelIndex)
    {
        // Remembers which of these four menus was last visited, so "LeaveStore" returns there.
        if (UnityEngine.Application.loadedLevelName == "DogPile_Menu_MainMenu" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_StageSelect" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_C_LevelSelect" || UnityEngine.Application.loadedLevelName == "DogPile_Menu_S_LevelSelect")
        {
            this.m_LeaveStoreMenuLevel = UnityEngine.Application.loadedLevelName;
        }
        if (UnityEngine.Application.loadedLevelName == this.m_LastLoadLevelName)
        {
            this.m_LastLoadLevelName = string.Empty;
        }
        // Now that the new scene is in, the loading screen fades out.
        this.m_DesiredFadeAlpha = 0f;
    }
    private void UpdateAlpha(UnityEngine.Transform guiTrans, float alpha)
    {
        // Only alpha changes; the texture's RGB tint is kept.
        UnityEngine.Color color = guiTrans.guiTexture.color;
        color.a = alpha;
        guiTrans.guiTexture.color = color;
    }
    private void Update()
    {
        // The timer keeps falling while idle; the non-empty name check is what gates a load.
        this.m_LoadLevelTimer -= UnityEngine.Time.deltaTime;
        if (this.m_LoadLevelTimer < 0f && this.m_LoadLevelName != string.Empty)
        {
            UnityEngine.Resources.UnloadUnusedAssets();
            UnityEngine.Application.LoadLevelAsync(this.m_LoadLevelName);
            this.m_LastLoadLevelName = this.m_LoadLevelName;
            this.m_LoadLevelName = string.Empty;
            // Freezes gameplay until GameManagerScript restores the scale in its OnLevelWasLoaded.
            UnityEngine.Time.timeScale = 0f;
        }
        // The step is not scaled by time, so the fade still advances while timeScale is 0.
        this.m_CurrentFadeAlpha = UnityEngine.Mathf.MoveTowards(this.m_CurrentFadeAlpha, this.m_DesiredFadeAlpha, this.m_FadeRate);
        foreach (UnityEngine.Transform child in base.transform)
        {
            if (child.guiTexture.enabled)
            {
                this.UpdateAlpha(child, this.m_CurrentFadeAlpha);
                if (this.m_CurrentFadeAlpha <= 0f)
                {
                    // A faded-out child is disabled, so it stays hidden until OnLoadLevel enables
                    // it again.
                    child.guiTexture.enabled = false;
                }
            }
        }
    }
}
