/*
 * Checks the online tables manager by building it as a prefab and registering it as a global
 * object of a scene's game manager. The tests then drive level loads, ball collisions and clicks
 * through the scene host, and read the button's GUITexture and the console output.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The online tables button and manager, through the game-services stand-in.
/// </summary>
public class OnlineTablesTests : SceneTest
{
    private const string MainMenu = "DogPile_Menu_MainMenu", Level1 = "DogPile_S_Level01";
    private readonly Texture m_LoggedIn = new Texture();

    /// <summary>
    /// Builds the manager prefab with a tag so the tests can find it. A GUITexture at the screen
    /// centre lets Click land on it, and a single level name sets where the button may show.
    /// </summary>
    private GameObject OnlineTables(string shownIn)
    {
        GameObject prefab = Host.Prefab("OnlineTables");
        prefab.tag = "OnlineTablesManager";
        prefab.transform.position = new Vector3(0.5f, 0.5f, 0.0f);
        prefab.transform.localScale = new Vector3(0.2f, 0.1f, 1.0f);
        prefab.AddComponent<GUITexture>();
        OnlineTablesManagerScript script = prefab.AddComponent<OnlineTablesManagerScript>();
        script.m_LoggedInTexture = m_LoggedIn;
        script.m_ShowInLevelNameList = new[] { shownIn };
        return prefab;
    }

    [Fact]
    public void TheButtonShowsLoggedInOnlyInItsListedLevels()
    {
        GameObject onlineTables = OnlineTables(MainMenu);
        Host.AddScene(MainMenu, () => GameManager(LoadManager(Level1), onlineTables));
        Host.AddScene(Level1, () => GameManager());
        Load(MainMenu);
        GUITexture button = GameObject.FindWithTag("OnlineTablesManager").GetComponent<GUITexture>();
        Assert.True(button.enabled);
        Assert.Same(m_LoggedIn, button.texture);

        // Loading a level that is not in the list must disable the button; the 0.2 seconds give
        // the load time to finish.
        Messenger<string>.Broadcast("loadlevel", Level1);
        Run(0.2f);
        Assert.False(button.enabled);
    }

    [Fact]
    public void ANewBestScorePostsTheStagesCombinedScoreToTheStagesTable()
    {
        // A stored best of 250 for the stage's second level plus 200 from the one match in the
        // first level gives the 450 the click is expected to post for the stage.
        PlayerPrefs.SetInt("DogPile_S_Level02_HighScore", 250);
        RegisterLevel(Level1, 60.0f, LoadManager(Level1, "DogPile_S_Level02"), OnlineTables(Level1));
        Load(Level1);
        GameObject first = Ball("BallType1"), second = Ball("BallType1");
        // Waits past the round's start delay, which falls between 2.1 and 2.4 seconds after load,
        // before the balls match.
        Run(2.5f);
        Host.Collide(first, second);
        Run(Frame);
        Assert.Contains("DP_Stage1: 450", Output(() => Click(GameObject.FindWithTag("OnlineTablesManager"))));
    }
}
