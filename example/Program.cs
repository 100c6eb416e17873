// The example host: it does the engine's part and no more. It builds the scenes in code as the
// editor's scene files would hold them, clicks the level-select button with the mouse through the
// engine stand-in's input, and steps frames until the level has loaded and its round has ended.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds handed to Host.Step per frame, so 60 frames make one second of game time while the
    /// time scale stays 1.
    /// </summary>
    const float FrameTime = 1.0f / 60.0f;

    public static void Main()
    {
        Host.AddScene("DogPile_Menu_MainMenu", () =>
        {
            GameObject loadManager = Host.Prefab("LoadManager");
            loadManager.tag = "LoadManager";
            LoadManagerScript.LevelProgressionInfo level = new LoadManagerScript.LevelProgressionInfo { m_LevelName = "DogPile_S_Level01", m_NextLevelName = "DogPile_S_Level02" };
            // Fields set right after AddComponent are in place before Awake, because inside a
            // scene's build action the host holds every Awake back until the action returns.
            loadManager.AddComponent<LoadManagerScript>().m_StageProgressionList = new[]
            {
                new LoadManagerScript.StageProgressionInfo { m_StageName = "Stage1", m_LevelProgressionList = new[] { level } }
            };
            GameObject musicManager = Host.Prefab("MusicManager");
            musicManager.tag = "MusicManager";
            musicManager.AddComponent<AudioSource>();
            musicManager.AddComponent<MusicManagerScript>();

            new GameObject("GameManager").AddComponent<GameManagerScript>().m_GlobalObjectList = new[] { loadManager.transform, musicManager.transform };

            GameObject button = new GameObject("Level01Button");
            // Position and scale are screen fractions: the button spans 0.4 to 0.6 of the width
            // and 0.45 to 0.55 of the height, and the click below lands at its centre.
            button.transform.position = new Vector3(0.5f, 0.5f, 0.0f);
            button.transform.localScale = new Vector3(0.2f, 0.1f, 1.0f);
            button.AddComponent<GUITexture>();
            button.AddComponent<LevelSelectButtonScript>().m_LevelName = "DogPile_S_Level01";
        });
        Host.AddScene("DogPile_S_Level01", () =>
        {
            GameObject roundTracking = Host.Prefab("RoundTracking");
            roundTracking.AddComponent<RoundTrackingPrefab>();
            new GameObject("GameManager").AddComponent<GameManagerScript>().m_LevelObjectList = new[] { roundTracking.transform };
        });
        Host.AddScene("DogPile_AddMenu_Hud", () =>
        {
            GameObject timer = new GameObject("Timer");
            timer.tag = "Timer";
            timer.AddComponent<TimerScript>().m_RoundTime = 10.0f;
            GameObject score = new GameObject("Score");
            score.tag = "Score";
            score.AddComponent<ScoreScript>();
        });

        bool roundOver = false;
        Messenger<bool>.AddListener("roundend", success =>
        {
            roundOver = true;
            Console.WriteLine(success ? "Round won" : "Round lost by time");
        });

        // Starts empty like the host's loaded level name, so nothing prints until a full level
        // load sets a name.
        string levelName = string.Empty;
        Action frame = () =>
        {
            Host.Step(FrameTime);
            if (Application.loadedLevelName != levelName)
            {
                levelName = Application.loadedLevelName;
                Console.WriteLine("Level loaded: " + levelName);
            }
        };

        // The load is only queued: it runs at the end of the first frame, and the menu's
        // behaviours get Start and Update in the second and third.
        Application.LoadLevelAsync("DogPile_Menu_MainMenu");
        for (int i = 0; i < 3; i++)
        {
            frame();
        }

        Host.MousePosition = new Vector3(0.5f * Host.ScreenWidth, 0.5f * Host.ScreenHeight, 0.0f);
        // Fire1 is held for exactly one frame; the host counts a button as pressed down only in a
        // frame where it is held but was not held in the frame before.
        Host.HeldButtons.Add("Fire1");
        frame();
        Host.HeldButtons.Remove("Fire1");
        // At most 3600 frames, one minute of game time, ending early once the round ends or the
        // game asks to quit.
        for (int i = 0; i < 60 * 60 && !roundOver && !Host.QuitRequested; i++)
        {
            frame();
        }
    }
}
