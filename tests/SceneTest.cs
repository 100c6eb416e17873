/*
 * Base class for the scene tests. Its constructor resets the host and the message table so no
 * scene, object or listener carries over from an earlier test. Its helpers build game managers,
 * load managers, HUD scenes, buttons and balls in code, step frames and simulate clicks. Tests run
 * one at a time because they all share the static host, Time and PlayerPrefs state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test afresh and does the host's part: scenes built in code, frames, mouse clicks.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// One 60 Hz frame; Run, Press and Click all step in units of it.
    /// </summary>
    protected const float Frame = 1.0f / 60.0f;

    protected SceneTest()
    {
        Host.Reset();
        Messenger.s_EventTable.Clear();
    }

    /// <summary>
    /// Steps whole frames until the requested time is covered, with a half-frame margin on the
    /// bound to absorb float rounding. Run(0.2f) steps 12 frames, Run(Frame) steps exactly one, and
    /// Run(0) steps none.
    /// </summary>
    protected static void Run(float seconds)
    {
        for (float time = Frame; time < seconds + Frame / 2; time += Frame)
        {
            Host.Step(Frame);
        }
    }

    /// <summary>
    /// Loads a registered level as the start does, and runs until the button scripts that its
    /// objects add have started.
    /// </summary>
    protected static void Load(string levelName)
    {
        // LoadLevelAsync only requests the load; the three frames let it complete and let the new
        // objects' scripts start.
        Application.LoadLevelAsync(levelName);
        Run(3 * Frame);
    }

    protected static GameObject Button(string name, float x = 0.5f, float y = 0.5f)
    {
        GameObject button = new GameObject(name);
        button.transform.position = new Vector3(x, y, 0.0f);
        button.transform.localScale = new Vector3(0.2f, 0.1f, 1.0f);
        button.AddComponent<GUITexture>();
        return button;
    }

    /// <summary>
    /// Turns 0 to 1 screen fractions into pixels and holds Fire1 for one frame. The button stays
    /// held until the caller removes it.
    /// </summary>
    protected static void Press(float x, float y)
    {
        Host.MousePosition = new Vector3(x * Host.ScreenWidth, y * Host.ScreenHeight, 0.0f);
        Host.HeldButtons.Add("Fire1");
        Host.Step(Frame);
    }

    /// <summary>
    /// A press and release at the button's centre: a touch on the phone platforms, else the mouse.
    /// </summary>
    protected static void Click(GameObject button)
    {
        // Touch platforms get a Began touch and then an Ended touch on two frames. The list is
        // then cleared so later frames see no touch.
        if (Host.Platform == RuntimePlatform.Android || Host.Platform == RuntimePlatform.IPhonePlayer)
        {
            Vector3 centre = new Vector3(button.transform.position.x * Host.ScreenWidth, button.transform.position.y * Host.ScreenHeight, 0.0f);
            Host.Touches.Add(new Touch { position = centre, phase = TouchPhase.Began });
            Host.Step(Frame);
            Host.Touches[0] = new Touch { position = centre, phase = TouchPhase.Ended };
            Host.Step(Frame);
            Host.Touches.Clear();
            return;
        }
        // Elsewhere the mouse is pressed for one frame and released on the next, so the button
        // script sees both edges.
        Press(button.transform.position.x, button.transform.position.y);
        Host.HeldButtons.Remove("Fire1");
        Host.Step(Frame);
    }

    /// <summary>
    /// Names the object after its tag so either lookup finds it. The optional parent puts child
    /// parts under a button.
    /// </summary>
    protected static GameObject Tagged(string tag, GameObject parent = null)
    {
        GameObject tagged = new GameObject(tag);
        tagged.tag = tag;
        if (parent != null)
        {
            tagged.transform.parent = parent.transform;
        }
        return tagged;
    }

    protected static GameManagerScript GameManager(params GameObject[] globals)
    {
        GameManagerScript gameManager = Tagged("GameManager").AddComponent<GameManagerScript>();
        // Global objects are passed as transforms, which is the form the game manager's list
        // holds.
        gameManager.m_GlobalObjectList = Array.ConvertAll(globals, global => global.transform);
        return gameManager;
    }

    /// <summary>
    /// A load manager prefab with one stage, "Stage1", whose levels follow each other.
    /// </summary>
    protected static GameObject LoadManager(params string[] levelNames)
    {
        GameObject prefab = Host.Prefab("LoadManager");
        prefab.tag = "LoadManager";
        LoadManagerScript.LevelProgressionInfo[] levels = new LoadManagerScript.LevelProgressionInfo[levelNames.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            // Each level points to the next by name and the last has an empty next name, so the
            // levels run in the given order. With no names the stage has no levels.
            levels[i] = new LoadManagerScript.LevelProgressionInfo { m_LevelName = levelNames[i], m_NextLevelName = i + 1 < levels.Length ? levelNames[i + 1] : string.Empty };
        }
        prefab.AddComponent<LoadManagerScript>().m_StageProgressionList = new[] { new LoadManagerScript.StageProgressionInfo { m_StageName = "Stage1", m_LevelProgressionList = levels } };
        return prefab;
    }

    /// <summary>
    /// Registers a level with its game manager and round tracking, and the HUD with its timer and score.
    /// </summary>
    protected static void RegisterLevel(string levelName, float roundTime, params GameObject[] globals)
    {
        // The level scene is built by a callback on each load, so every load gets a fresh game
        // manager and round tracking object. The HUD is a separate scene that the level is
        // expected to load additively.
        Host.AddScene(levelName, () =>
        {
            GameObject roundTracking = Host.Prefab("RoundTracking");
            roundTracking.tag = "RoundTracking";
            roundTracking.AddComponent<RoundTrackingPrefab>();
            GameManager(globals).m_LevelObjectList = new[] { roundTracking.transform };
        });
        Host.AddScene("DogPile_AddMenu_Hud", () =>
        {
            // The round length passed in here is the only way these tests set the timer.
            Tagged("Timer").AddComponent<TimerScript>().m_RoundTime = roundTime;
            Tagged("Score").AddComponent<ScoreScript>();
        });
    }

    protected static GameObject Ball(string tag)
    {
        GameObject ball = Tagged(tag);
        ball.AddComponent<Collider>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MatchBallScript>();
        return ball;
    }

    /// <summary>
    /// Captures what the action writes to the console and restores the previous writer even if the
    /// action throws. This keeps a failed assert from leaving later tests writing into a discarded
    /// buffer.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
