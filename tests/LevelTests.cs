/*
 * Exercises level selection and level loading: level buttons, a load manager holding an ordered
 * level list, and a game manager in each scene. Scenes are registered with Host.AddScene builders
 * and entered with Load. Messenger "loadlevel" broadcasts and simulated time through Run drive the
 * delayed loads, and Application.loadedLevelName is checked after fixed run times. Completion
 * flags, bone pickups, high scores and the last level are seeded through PlayerPrefs before the
 * menu loads or before the load word is sent, because the scripts are expected to read them then.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Level select, level loading through LoadManagerScript, and GameManagerScript.
/// </summary>
public class LevelTests : SceneTest
{
    private const string Menu = "DogPile_Menu_S_LevelSelect", MainMenu = "DogPile_Menu_MainMenu";
    private const string Level1 = "DogPile_S_Level01", Level2 = "DogPile_S_Level02";

    /// <summary>
    /// Builds a button at horizontal position x and points its LevelSelectButtonScript at
    /// levelName. Two buttons for the same level at different x values let one test compare a
    /// button that has a lock icon with one that does not.
    /// </summary>
    private static GameObject LevelButton(string levelName, float x = 0.5f)
    {
        GameObject button = Button(levelName, x);
        button.AddComponent<LevelSelectButtonScript>().m_LevelName = levelName;
        return button;
    }

    [Fact]
    public void AnOpenLevelsClickLoadsItsLevelAfterTheLoadDelay()
    {
        GameObject button = null;
        Host.AddScene(Menu, () =>
        {
            // The menu's game manager gets a load manager listing Level1 and then Level2. That
            // order decides the next and required levels, as StageQueriesAnswerFromTheStageList
            // shows.
            GameManager(LoadManager(Level1, Level2));
            button = LevelButton(Level1);
        });
        Host.AddScene(Level1, () => GameManager());
        Load(Menu);
        Click(button);
        // The menu is still loaded after 0.1 s and Level1 is loaded by 0.2 s, so the load delay
        // falls between those two times.
        Run(0.1f);
        Assert.Equal(Menu, Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal(Level1, Application.loadedLevelName);
    }

    [Fact]
    public void ALockedLevelShowsItsLockIgnoresClicksOrHidesUntilTheRequiredLevelIsFinished()
    {
        GameObject locked = null, lockIcon = null, noLockIcon = null;
        Host.AddScene(Menu, () =>
        {
            GameManager(LoadManager(Level1, Level2));
            locked = LevelButton(Level2, 0.3f);
            // Only the first Level2 button gets a Lock-tagged child with a GUITexture. For the
            // second button, its own GUITexture is checked instead.
            lockIcon = Tagged("Lock", locked);
            lockIcon.AddComponent<GUITexture>();
            noLockIcon = LevelButton(Level2, 0.7f);
        });
        Host.AddScene(Level2, () => GameManager());
        Load(Menu);
        // While Level1 is unfinished, the Lock child is shown and the button without a lock is
        // hidden. Clicking the locked button leaves the menu loaded.
        Assert.True(lockIcon.GetComponent<GUITexture>().enabled);
        Assert.False(noLockIcon.GetComponent<GUITexture>().enabled);
        Click(locked);
        Run(0.3f);
        Assert.Equal(Menu, Application.loadedLevelName);

        // Setting the Level1 pref to 1 marks the required level as finished. After the menu
        // reloads, the lock is hidden, the other button is shown, and the click loads Level2.
        PlayerPrefs.SetInt(Level1, 1);
        Load(Menu);
        Assert.False(lockIcon.GetComponent<GUITexture>().enabled);
        Assert.True(noLockIcon.GetComponent<GUITexture>().enabled);
        Click(locked);
        Run(0.2f);
        Assert.Equal(Level2, Application.loadedLevelName);
    }

    [Fact]
    public void TheBoneIconShowsHowManyBonesAreNotCollected()
    {
        Texture[] bones = { new Texture(), new Texture(), new Texture(), new Texture() };
        GameObject icon = null;
        Host.AddScene(Menu, () =>
        {
            icon = Tagged("Bones", LevelButton(Level1));
            icon.AddComponent<GUITexture>();
            icon.AddComponent<LevelSelectButtonBoneScript>().m_BoneTexture = bones;
        });
        // One bone pickup pref is set for Level1. By the test's name, the texture index is the
        // number of bones not collected, so bones[2] is expected: one fewer than the three that
        // index 3 would mean.
        PlayerPrefs.SetInt(Level1 + "DogPile_Pref_BonePickups1", 1);
        Load(Menu);
        Assert.Same(bones[2], icon.GetComponent<GUITexture>().texture);
    }

    [Fact]
    public void LoadLevelWordsResolveAsTheCodeSays()
    {
        Host.AddScene(Menu, () => GameManager(LoadManager(Level1, Level2)));
        foreach (string levelName in new[] { Level1, Level2, MainMenu })
        {
            Host.AddScene(levelName, () => GameManager());
        }
        Load(Menu);
        // LastLevel is set to Level1, so ReplayLast resolves to Level1.
        PlayerPrefs.SetString("DogPile_Pref_LastLevel", Level1);
        // Each row is a load word paired with the scene expected after it. The rows run in
        // sequence, so each word resolves from the scene and prefs that the previous row left. The
        // same word can therefore give different results, as LeaveStore does.
        string[,] words =
        {
            { "NextLevel", Level2 }, { "Replay", Level2 }, { "ReplayLast", Level1 },
            { "LeaveStore", MainMenu }, { "LevelSelect", Menu }, { "LeaveStore", Menu }
        };
        for (int i = 0; i < words.GetLength(0); i++)
        {
            Messenger<string>.Broadcast("loadlevel", words[i, 0]);
            // 0.2 s covers the load delay measured in the first test.
            Run(0.2f);
            Assert.Equal(words[i, 1], Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheLoadScreenFadesInWithItsTextureAndTheTutorialAndOutAfterTheLoad()
    {
        Texture levelTexture = new Texture(), tutorial = new Texture();
        GameObject loadManager = LoadManager(Level1);
        LoadManagerScript script = loadManager.GetComponent<LoadManagerScript>();
        // The "_Level" prefix is expected to match Level1's name, which selects levelTexture for
        // the background.
        script.m_LoadTextureList = new[] { new LoadManagerScript.LoadTextureInfo { m_LoadedLevelPrefix = "_Level", m_LoadTexture = levelTexture } };
        script.m_TutorialTextureList = new[] { tutorial };
        // Both load pictures start disabled, so seeing them enabled one frame after the broadcast
        // shows that the load turned them on.
        Tagged("LoadBackground", loadManager).AddComponent<GUITexture>().enabled = false;
        Tagged("LoadTutorial", loadManager).AddComponent<GUITexture>().enabled = false;
        Host.AddScene(Menu, () => GameManager(loadManager));
        Host.AddScene(Level1, () => GameManager());
        Load(Menu);

        Messenger<string>.Broadcast("loadlevel", Level1);
        Run(Frame);
        GUITexture background = GameObject.FindWithTag("LoadBackground").GetComponent<GUITexture>();
        GUITexture tutorialPicture = GameObject.FindWithTag("LoadTutorial").GetComponent<GUITexture>();
        Assert.True(background.enabled && tutorialPicture.enabled);
        Assert.Same(levelTexture, background.texture);
        Assert.Same(tutorial, tutorialPicture.texture);
        // One frame after the broadcast the background is already fully opaque. After 0.2 s Level1
        // is loaded and both pictures are disabled again.
        Assert.Equal(1.0f, background.color.a);
        Run(0.2f);
        Assert.Equal(Level1, Application.loadedLevelName);
        Assert.False(background.enabled || tutorialPicture.enabled);
    }

    [Fact]
    public void StageQueriesAnswerFromTheStageList()
    {
        // Three levels are listed. The queries below expect next and required levels to follow
        // list order and unknown names to give an empty string. "NextLevel" is expected to give
        // the same required level as Level2, the level after the loaded Level1.
        Host.AddScene(Level1, () => GameManager(LoadManager(Level1, Level2, "DogPile_S_Level03")));
        Load(Level1);
        LoadManagerScript loadManager = GameObject.FindWithTag("LoadManager").GetComponent<LoadManagerScript>();
        Assert.Equal(Level2, loadManager.GetNextLevel(Level1));
        Assert.Equal(string.Empty, loadManager.GetNextLevel("DogPile_S_Unknown"));
        Assert.Equal(Level1, loadManager.GetRequiredLevel(Level2));
        Assert.Equal(Level1, loadManager.GetRequiredLevel("NextLevel"));
        Assert.Equal(string.Empty, loadManager.GetRequiredLevel(Level1));
        Assert.Equal(string.Empty, loadManager.GetRequiredLevel(MainMenu));

        PlayerPrefs.SetInt(Level1 + "_HighScore", 100);
        PlayerPrefs.SetInt(Level2 + "_HighScore", 250);
        string stageName;
        // The combined score adds the _HighScore prefs of Level1 and Level2, 100 + 250 = 350,
        // under the name Stage1. An unknown level gives 0 and an empty name.
        Assert.Equal(350, loadManager.GetCombinedStageScore(Level2, out stageName));
        Assert.Equal("Stage1", stageName);
        Assert.Equal(0, loadManager.GetCombinedStageScore("DogPile_S_Unknown", out stageName));
        Assert.Equal(string.Empty, stageName);
    }

    [Fact]
    public void TheGameManagerSetsUpMenusAndLevelsWithTheGlobalObjectsCreatedOnce()
    {
        // Level1 is registered with a load manager of its own, yet after the level loads, exactly
        // one LoadManager-tagged object is expected.
        RegisterLevel(Level1, 60.0f, LoadManager(Level1));
        Host.AddScene(Menu, () => GameManager(LoadManager(Level1)));
        Load(Menu);
        // Loading a menu is expected to default the sound and music prefs to On, record the menu
        // as the last level select, and set the time scale to 1.
        Assert.Equal("On", PlayerPrefs.GetString("DogPile_Pref_Sounds"));
        Assert.Equal("On", PlayerPrefs.GetString("DogPile_Pref_Music"));
        Assert.Equal(Menu, PlayerPrefs.GetString("DogPile_Pref_LastLevelSelect"));
        Assert.Equal(1.0f, Time.timeScale);

        Messenger<string>.Broadcast("loadlevel", Level1);
        Run(0.2f);
        // Inside the level, the time scale is expected to be 1.3, and the Timer and RoundTracking
        // objects are expected to exist.
        Assert.Equal(1.3f, Time.timeScale, 3);
        Assert.Single(GameObject.FindGameObjectsWithTag("LoadManager"));
        Assert.NotNull(GameObject.FindWithTag("Timer"));
        Assert.NotNull(GameObject.FindWithTag("RoundTracking"));
    }
}
