/*
 * Runs a level with its HUD built in code and counts the roundstart and roundend messages. It then
 * checks a win by matching balls, a loss by timeout, the web player's redirect at round end, and
 * how pausing handles the time scale. Each test registers its scenes afresh through StartLevel,
 * since the base constructor resets the host and clears the message table.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rounds in a level as the game joins them, their end, and pause.
/// </summary>
public class RoundTests : SceneTest
{
    private const string Level1 = "DogPile_S_Level01", Level2 = "DogPile_S_Level02";
    /// <summary>
    /// One entry per roundend message, holding its success flag, so a test can check both how many
    /// rounds ended and how.
    /// </summary>
    private readonly List<bool> m_RoundEnds = new List<bool>();
    private int m_RoundStarts;

    /// <summary>
    /// Listeners are added before Load so the first roundstart after the load is counted. Each
    /// summary scene gets a tagged object, so a test can tell which one the round end loaded.
    /// </summary>
    private void StartLevel(float roundTime, params GameObject[] globals)
    {
        RegisterLevel(Level1, roundTime, globals);
        Host.AddScene("DogPile_Menu_SummaryMenu", () => Tagged("Summary"));
        Host.AddScene("DogPile_Menu_FailSummaryMenu", () => Tagged("FailSummary"));
        Messenger.AddListener("roundstart", () => m_RoundStarts++);
        Messenger<bool>.AddListener("roundend", success => m_RoundEnds.Add(success));
        Load(Level1);
    }

    [Fact]
    public void ARoundIsWonWhenEveryBallIsMatched()
    {
        // Bone pickups are preset for both levels. After the win the assertions expect the played
        // level's flag and the next level's index 1 flag to keep 1, and the next level's index 0
        // flag to read 0.
        PlayerPrefs.SetInt(Level1 + "DogPile_Pref_BonePickups0", 1);
        PlayerPrefs.SetInt(Level2 + "DogPile_Pref_BonePickups0", 1);
        PlayerPrefs.SetInt(Level2 + "DogPile_Pref_BonePickups1", 1);
        StartLevel(60.0f, LoadManager(Level1, Level2));
        GameObject[] balls = { Ball("BallType1"), Ball("BallType1"), Ball("BallType2"), Ball("BallType2") };
        // The round starts between 2.1 and 2.4 seconds after the load, not at once.
        Run(2.1f);
        Assert.Equal(0, m_RoundStarts);
        Run(0.3f);
        Assert.Equal(1, m_RoundStarts);

        Host.Collide(balls[0], balls[1]);
        // The two BallType1 balls match, but the BallType1 to BallType2 collision does not. After
        // one frame the round is still open with 200 points, that is 100 per matched ball.
        Host.Collide(balls[0], balls[2]);
        Run(Frame);
        Assert.Empty(m_RoundEnds);
        Assert.Equal(200, GameObject.FindWithTag("Score").GetComponent<ScoreScript>().GetTotalScore());
        Host.Collide(balls[2], balls[3]);
        // The last match ends the round as a win within 1.8 seconds. The saved totals are 400
        // points, 4 dogs, and between 58 and 59.9 of the 60 seconds remaining.
        Run(1.8f);
        Assert.Equal(new[] { true }, m_RoundEnds);
        Assert.Equal(400, PlayerPrefs.GetInt("DogPile_Pref_TotalScore"));
        Assert.Equal(4, EncryptedPlayerPrefs.GetInt("DogPile_Pref_TotalDogsMatched"));
        Assert.InRange(PlayerPrefs.GetFloat("DogPile_Pref_RemainingTime"), 58.0f, 59.9f);
        Assert.Equal(1, PlayerPrefs.GetInt(Level1));
        Assert.Equal(400, PlayerPrefs.GetInt(Level1 + "_HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt(Level1 + "DogPile_Pref_BonePickups0"));
        Assert.Equal(0, PlayerPrefs.GetInt(Level2 + "DogPile_Pref_BonePickups0"));
        Assert.Equal(1, PlayerPrefs.GetInt(Level2 + "DogPile_Pref_BonePickups1"));
        // The summary scene loads only after a further 0.2 seconds.
        Assert.Null(GameObject.FindWithTag("Summary"));
        Run(0.2f);
        Assert.NotNull(GameObject.FindWithTag("Summary"));
    }

    [Fact]
    public void ARoundIsLostWhenTheTimerRunsOut()
    {
        StartLevel(5.0f);
        // With a 5 second round plus the start delay, no roundend has come by 5.9 seconds, but a
        // failed one has by 6.3. By then the timer reads exactly 0 and the fail summary is loaded.
        Run(5.9f);
        Assert.Empty(m_RoundEnds);
        Run(0.4f);
        Assert.Equal(new[] { false }, m_RoundEnds);
        Assert.Equal(0.0f, GameObject.FindWithTag("Timer").GetComponent<TimerScript>().GetTimeRemaining());
        Assert.NotNull(GameObject.FindWithTag("FailSummary"));
        Assert.Null(GameObject.FindWithTag("Summary"));
    }

    [Fact]
    public void TheWebBuildOffItsSitesLosesItsGameManagerAtRoundEnd()
    {
        // On the web player the game manager survives a round end while the page address is on the
        // first site. On another address it writes a top.location.href redirect to the console and
        // is gone a frame later.
        Host.Platform = RuntimePlatform.WindowsWebPlayer;
        Host.AbsoluteURL = "http://apps.facebook.com/game";
        StartLevel(60.0f);
        Messenger<bool>.Broadcast("roundend", false);
        Run(Frame);
        Assert.NotNull(GameObject.FindWithTag("GameManager"));

        Host.AbsoluteURL = "http://example.com/game";
        Assert.Contains("top.location.href", Output(() => Messenger<bool>.Broadcast("roundend", false)));
        Run(Frame);
        Assert.Null(GameObject.FindWithTag("GameManager"));
    }

    [Fact]
    public void APauseClickStopsTimeAndASecondBringsBackTheGameSpeed()
    {
        List<string> events = new List<string>();
        Messenger.AddListener("pausegame", () => events.Add("pausegame"));
        Messenger.AddListener("unpausegame", () => events.Add("unpausegame"));
        StartLevel(60.0f);
        GameObject pause = Button("Pause");
        pause.AddComponent<PauseButtonScript>();
        Run(2 * Frame);
        // The engine sends this after the HUD's additive load; the stand-in sends it to survivors only.
        GameObject.FindWithTag("GameManager").SendMessage("OnLevelWasLoaded", 0);
        // The first click sets the time scale to 0. The second brings back the game speed of 1.3,
        // checked to three decimal places, rather than 1.
        Click(pause);
        Assert.Equal(0.0f, Time.timeScale);
        Click(pause);
        Assert.Equal(1.3f, Time.timeScale, 3);
        Assert.Equal(new[] { "pausegame", "unpausegame" }, events);
    }

    [Fact]
    public void TheAppPausingMidRoundPausesAndLoadingOrTheRoundsEndLeaveItUnpaused()
    {
        StartLevel(60.0f);
        GameObject pause = Button("Pause");
        pause.AddComponent<PauseButtonScript>();
        Run(2 * Frame);
        // An application pause mid-round freezes time, and a loadlevel message sets the scale back
        // to 1 at once, without waiting for a frame.
        Host.PauseApp(true);
        Assert.Equal(0.0f, Time.timeScale);
        Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_MainMenu");
        Assert.Equal(1.0f, Time.timeScale);

        // After roundend the pause button is hidden, and a further application pause leaves time
        // running at 1.
        Messenger<bool>.Broadcast("roundend", false);
        Assert.False(pause.GetComponent<GUITexture>().enabled);
        Host.PauseApp(true);
        Assert.Equal(1.0f, Time.timeScale);
    }
}
