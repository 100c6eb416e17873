/// <summary>
/// Sets up each scene and drives the round flow through Messenger events. On every scene it seeds
/// default sound and music prefs, spawns missing global singletons, sets the time scale, and in
/// gameplay levels adds the HUD and spawns the level objects. Awake registers four listeners that
/// OnDisable removes again. Round start clears the saved per-round results. Round end saves them on
/// success and lets Update show the summary menu after a delay, or loads the failure summary at
/// once. Pausing swaps Time.timeScale between zero and the scene's current scale, and any level
/// load or app backgrounding resets or triggers it.
/// </summary>
public class GameManagerScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] m_GlobalObjectList;
    public UnityEngine.Transform[] m_LevelObjectList;
    public UnityEngine.Transform[] m_iOSObjectList;
    public UnityEngine.Transform[] m_FreeiOSObjectList;
    public UnityEngine.Transform[] m_AndroidObjectList;
    public UnityEngine.Transform[] m_FreeAndroidObjectList;
    public string m_NextLevel;
    private bool m_RoundOver;
    private float m_RoundSummaryTimer;
    private bool m_IsPaused;
    private float m_PauseTimer;
    private float m_RoundSummaryTime = 2.5f;
    public float m_PauseTime = 0.1f;
    /// <summary>
    /// The speed the game returns to on unpause and after each load; Awake sets it to
    /// m_GameTimeScale for gameplay levels and 1 for menus and cinema.
    /// </summary>
    private float m_CurrentTimeScale = 1f;
    public float m_GameTimeScale = 1.3f;
    private void Start()
    {
        // GetString returns the supplied default for a missing key, so a default is written only
        // when no choice was stored and a saved "Off" survives.
        if (UnityEngine.PlayerPrefs.GetString("DogPile_Pref_Sounds", "Invalid") == "Invalid")
        {
            UnityEngine.PlayerPrefs.SetString("DogPile_Pref_Sounds", "On");
        }
        if (UnityEngine.PlayerPrefs.GetString("DogPile_Pref_Music", "Invalid") == "Invalid")
        {
            UnityEngine.PlayerPrefs.SetString("DogPile_Pref_Music", "On");
        }
        // The FirstRun flag is written once, on the first launch where the key is absent.
        if (!UnityEngine.PlayerPrefs.HasKey("FirstRun"))
        {
            UnityEngine.Debug.Log("Setting first run key!");
            UnityEngine.PlayerPrefs.SetInt("FirstRun", 1);
        }
    }
    private void Awake()
    {
        // The key list must be in place before the EncryptedPlayerPrefs.SetInt call a few steps
        // below.
        EncryptedPlayerPrefs.keys = new string[]
        {
            "KEY_PLACEHOLDER_1",
            "KEY_PLACEHOLDER_2",
            "KEY_PLACEHOLDER_3",
            "KEY_PLACEHOLDER_4",
            "KEY_PLACEHOLDER_5"
        };
        UnityEngine.PlayerPrefs.SetInt("DogPile_Pref_PegLights", 0);
        // The per-round match counter restarts at 0 on every scene; OnRoundEnd adds it to the
        // lifetime total.
        EncryptedPlayerPrefs.SetInt("DogPile_Pref_RoundDogsMatched", 0);
        // OnDisable removes these with newly built delegates, which compare equal because they
        // share target and method.
        Messenger<string>.AddListener("loadlevel", new Callback<string>(this.OnLoadLevel));
        Messenger.AddListener("togglepause", new Callback(this.OnTogglePause));
        Messenger.AddListener("roundstart", new Callback(this.OnRoundStart));
        Messenger<bool>.AddListener("roundend", new Callback<bool>(this.OnRoundEnd));
        // Global objects are singletons identified by their prefab's tag: one is spawned only when
        // no object with that tag exists, so objects that persist across loads are not duplicated.
        foreach (UnityEngine.Transform globalObject in this.m_GlobalObjectList)
        {
            if (UnityEngine.GameObject.FindWithTag(globalObject.tag) == null)
            {
                UnityEngine.Object.Instantiate(globalObject);
            }
        }
        // A scene whose name contains neither the menu nor the cinema marker is a gameplay level;
        // it runs at m_GameTimeScale (1.3 by default) with the HUD scene added on top.
        if (UnityEngine.Application.loadedLevelName.IndexOf("DogPile_Menu") == -1 && UnityEngine.Application.loadedLevelName.IndexOf("DogPile_Cinema") == -1)
        {
            this.m_CurrentTimeScale = this.m_GameTimeScale;
            UnityEngine.Time.timeScale = this.m_GameTimeScale;
            UnityEngine.Application.LoadLevelAdditive("DogPile_AddMenu_Hud");
            foreach (UnityEngine.Transform levelObject in this.m_LevelObjectList)
            {
                UnityEngine.Object.Instantiate(levelObject);
            }
        }
        else
        {
            this.m_CurrentTimeScale = 1f;
            UnityEngine.Time.timeScale = 1f;
            // The level-select scene is remembered so a "LevelSelect" load request in
            // LoadManagerScript can return to it.
            if (UnityEngine.Application.loadedLevelName.IndexOf("_LevelSelect") != -1)
            {
                UnityEngine.PlayerPrefs.SetString("DogPile_Pref_LastLevelSelect", UnityEngine.Application.loadedLevelName);
            }
        }
    }
    private void OnDisable()
    {
        Messenger<string>.RemoveListener("loadlevel", new Callback<string>(this.OnLoadLevel));
        Messenger.RemoveListener("togglepause", new Callback(this.OnTogglePause));
        Messenger.RemoveListener("roundstart", new Callback(this.OnRoundStart));
        Messenger<bool>.RemoveListener("roundend", new Callback<bool>(this.OnRoundEnd));
    }
    private void OnLoadLevel(string levelName)
    {
        // A load requested while paused clears the pause and runs time at 1, so the loader's delay
        // can count down.
        if (this.m_IsPaused)
        {
            this.m_IsPaused = false;
            UnityEngine.Time.timeScale = 1f;
        }
    }
    private void OnRoundStart()
    {
        this.m_RoundOver = false;
        // Saves the level name for the "ReplayLast" and "NextLevel" requests, and zeroes the
        // result prefs so an abandoned round leaves no stale values.
        UnityEngine.PlayerPrefs.SetString("DogPile_Pref_LastLevel", UnityEngine.Application.loadedLevelName);
        UnityEngine.PlayerPrefs.SetFloat("DogPile_Pref_RemainingTime", 0f);
        UnityEngine.PlayerPrefs.SetInt("DogPile_Pref_TotalScore", 0);
    }
    private void OnRoundEnd(bool success)
    {
        this.m_RoundOver = true;
        // On web-player builds, if the page URL contains neither of the two listed host strings,
        // the top page is redirected by JavaScript and this object is destroyed.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer)
        {
            bool redirect = false;
            if (UnityEngine.Application.absoluteURL.IndexOf("facebook.com") == -1 && UnityEngine.Application.absoluteURL.IndexOf("kongregate.com") == -1)
            {
                redirect = true;
            }
            if (redirect)
            {
                UnityEngine.Application.ExternalEval("top.location.href=\"http://www.jalmerex.com/\";");
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
        if (success)
        {
            // Adds this round's matches to the lifetime total, e.g. 40 stored plus 7 this round
            // gives 47.
            EncryptedPlayerPrefs.SetInt("DogPile_Pref_TotalDogsMatched", EncryptedPlayerPrefs.GetInt("DogPile_Pref_TotalDogsMatched", 0) + EncryptedPlayerPrefs.GetInt("DogPile_Pref_RoundDogsMatched", 0));
            UnityEngine.PlayerPrefs.SetFloat("DogPile_Pref_RemainingTime", UnityEngine.GameObject.FindWithTag("Timer").GetComponent<TimerScript>().GetTimeRemaining());
            UnityEngine.PlayerPrefs.SetInt("DogPile_Pref_TotalScore", UnityEngine.GameObject.FindWithTag("Score").GetComponent<ScoreScript>().GetTotalScore());
            // A pref named after the level, set to 1, marks that level as completed.
            UnityEngine.PlayerPrefs.SetInt(UnityEngine.Application.loadedLevelName, 1);
            // Arms the countdown in Update, so the summary menu loads 2.5 seconds of scaled time
            // later.
            this.m_RoundSummaryTimer = this.m_RoundSummaryTime;
        }
        else
        {
            UnityEngine.PlayerPrefs.SetFloat("DogPile_Pref_RemainingTime", 0f);
            UnityEngine.PlayerPrefs.SetInt("DogPile_Pref_TotalScore", 0);
            // The failure summary is added on top at once, with no countdown.
            UnityEngine.Application.LoadLevelAdditiveAsync("DogPile_Menu_FailSummaryMenu");
        }
    }
    private void OnTogglePause()
    {
        this.m_IsPaused = !this.m_IsPaused;
        // Subtracting toggles the speed: at a current scale of 1.3, 1.3 − 1.3 = 0 pauses and 1.3 −
        // 0 = 1.3 resumes. This holds only while timeScale is either 0 or m_CurrentTimeScale.
        UnityEngine.Time.timeScale = this.m_CurrentTimeScale - UnityEngine.Time.timeScale;
        if (this.m_IsPaused)
        {
            Messenger.Broadcast("pausegame");
        }
        else
        {
            Messenger.Broadcast("unpausegame");
        }
    }
    private void OnLevelWasLoaded(int levelIndex)
    {
        // After any load the game is unpaused and runs at the scene's speed again, which undoes
        // the zero that LoadManagerScript sets when a load starts.
        this.m_IsPaused = false;
        UnityEngine.Time.timeScale = this.m_CurrentTimeScale;
    }
    private void OnApplicationPause(bool pause)
    {
        // Pauses automatically when the app is backgrounded mid-round outside menus. It does
        // nothing when the round is over or the game is already paused, and nothing on resume.
        if (pause && !this.m_RoundOver && !this.m_IsPaused)
        {
            if (UnityEngine.Application.loadedLevelName.IndexOf("DogPile_Menu") == -1)
            {
                this.OnTogglePause();
            }
        }
    }
    private void Update()
    {
        // Runs only after a successful round has armed the timer. deltaTime is scaled, so pausing
        // freezes it, and at 1.3 the 2.5 s pass in about 1.9 real seconds.
        if (this.m_RoundOver && this.m_RoundSummaryTimer > 0f)
        {
            this.m_RoundSummaryTimer -= UnityEngine.Time.deltaTime;
            if (this.m_RoundSummaryTimer <= 0f)
            {
                UnityEngine.Application.LoadLevelAdditiveAsync("DogPile_Menu_SummaryMenu");
            }
        }
    }
}
