/*
 * Covers the main-menu scripts: quitting, option cycling with pref-driven textures, level music,
 * arrow-scrolled panels, the menu camera and platform links. Each test builds its objects in a
 * scene builder passed to StartScene, which registers and loads the main menu. The test then
 * drives the objects with simulated clicks, held buttons, broadcasts and Run. Host settings such
 * as Platform and screen size are set before loading when a script is expected to react to them at
 * start-up. They are changed between clicks when the result is read per click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Quit, options, music, arrow scrolling, camera and links.
/// </summary>
public class MenuTests : SceneTest
{
    private const string MainMenu = "DogPile_Menu_MainMenu", Level1 = "DogPile_S_Level01";

    /// <summary>
    /// Builds a MusicManager-tagged prefab with an AudioSource and the given prefix-to-clip list.
    /// The tests find it by tag to read which clip is set and whether it is playing.
    /// </summary>
    private static GameObject MusicManager(params MusicManagerScript.LevelMusicInfo[] music)
    {
        GameObject prefab = Host.Prefab("MusicManager");
        prefab.tag = "MusicManager";
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<MusicManagerScript>().m_LevelMusicList = music;
        return prefab;
    }

    private static MusicManagerScript.LevelMusicInfo Music(string prefix, AudioClip clip)
    {
        return new MusicManagerScript.LevelMusicInfo { m_LoadedLevelPrefix = prefix, m_MusicClip = clip };
    }

    /// <summary>
    /// Registers MainMenu with the builder and loads it. Calling it again with the same builder
    /// reloads the menu and reassigns the captured objects.
    /// </summary>
    private static void StartScene(System.Action build)
    {
        Host.AddScene(MainMenu, build);
        Load(MainMenu);
    }

    [Fact]
    public void QuitClickOrBackQuitsExceptOnIPhoneWhereTheButtonHides()
    {
        GameObject quit = null;
        StartScene(() =>
        {
            quit = Button("Quit");
            quit.AddComponent<QuitButtonScript>();
        });
        Click(quit);
        Assert.True(Host.QuitRequested);
        // The flag is reset before each check, so the held Back button is shown to request a quit
        // on its own.
        Host.QuitRequested = false;
        Host.HeldButtons.Add("Back");
        Run(Frame);
        Assert.True(Host.QuitRequested);

        Host.HeldButtons.Clear();
        Host.QuitRequested = false;
        // The iPhone platform is set before the reload, and the rebuilt quit button is expected to
        // be hidden. Neither its click nor Back then quits.
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Load(MainMenu);
        Assert.False(quit.GetComponent<GUITexture>().enabled);
        Click(quit);
        Host.HeldButtons.Add("Back");
        Run(Frame);
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void AnOptionClickCyclesTheMusicPrefItsTextureAndTheMusic()
    {
        Texture on = new Texture(), off = new Texture();
        AudioClip menuMusic = new AudioClip();
        GameObject option = null;
        StartScene(() =>
        {
            GameManager(MusicManager(Music("DogPile_Menu", menuMusic)));
            option = Button("Music");
            option.AddComponent<OptionCycleScript>().m_PlayerPref = "DogPile_Pref_Music";
            GUITextureFromPlayerPrefScript texture = option.AddComponent<GUITextureFromPlayerPrefScript>();
            texture.m_PlayerPref = "DogPile_Pref_Music";
            texture.m_PrefTextureList = new[]
            {
                new GUITextureFromPlayerPrefScript.PrefTextureInfo { m_PrefValue = "On", m_Texture = on },
                new GUITextureFromPlayerPrefScript.PrefTextureInfo { m_PrefValue = "Off", m_Texture = off }
            };
        });
        AudioSource music = GameObject.FindWithTag("MusicManager").GetComponent<AudioSource>();
        Assert.Same(on, option.GetComponent<GUITexture>().texture);
        Assert.True(music.isPlaying);

        // Each click toggles the pref between On and Off. The texture and the music follow within
        // the same click, with no Run needed.
        Click(option);
        Assert.Equal("Off", PlayerPrefs.GetString("DogPile_Pref_Music"));
        Assert.Same(off, option.GetComponent<GUITexture>().texture);
        Assert.False(music.isPlaying);
        Click(option);
        Assert.Equal("On", PlayerPrefs.GetString("DogPile_Pref_Music"));
        Assert.Same(on, option.GetComponent<GUITexture>().texture);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheMusicFollowsTheLevelAndTheRoundsEnd()
    {
        AudioClip menuMusic = new AudioClip(), levelMusic = new AudioClip();
        // The menu prefix is expected to match the main menu's name, and "_Level" to match
        // Level1's name.
        StartScene(() => GameManager(LoadManager(Level1), MusicManager(Music("DogPile_Menu", menuMusic), Music("_Level", levelMusic))));
        RegisterLevel(Level1, 60.0f);
        Host.AddScene("DogPile_Cinema_Intro", () => GameManager());
        AudioSource music = GameObject.FindWithTag("MusicManager").GetComponent<AudioSource>();
        Assert.Same(menuMusic, music.clip);
        Assert.True(music.isPlaying);

        Messenger<string>.Broadcast("loadlevel", Level1);
        Run(0.2f);
        Assert.Same(levelMusic, music.clip);
        Assert.True(music.isPlaying);
        // A roundend broadcast switches straight back to the menu clip without any load. Loading a
        // scene whose name matches no listed prefix stops the music.
        Messenger<bool>.Broadcast("roundend", false);
        Assert.Same(menuMusic, music.clip);
        Assert.True(music.isPlaying);
        Messenger<string>.Broadcast("loadlevel", "DogPile_Cinema_Intro");
        Run(0.2f);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void ArrowClicksMoveThePanelWithinItsRangeAndTheTargetIsKeptForTheScene()
    {
        GameObject arrow = null, panel = null;
        // The builder is kept in a variable so that the second StartScene rebuilds the same arrow
        // and panel layout.
        System.Action build = () =>
        {
            arrow = Button("Arrow", 0.9f, 0.1f);
            // An offset of -1 moves the panel by -1 per click from its start at x 2.0, so one
            // click ends at 1.0.
            arrow.AddComponent<ArrowScrollButtonScript>().m_ScrollOffset = -1.0f;
            panel = Button("Panel", 2.0f);
            panel.AddComponent<ArrowScrollListenScript>();
            panel.AddComponent<LevelSelectButtonScript>().m_LevelName = Level1;
        };
        StartScene(build);
        Click(arrow);
        // The panel's click script is disabled while it moves and enabled again once it settles.
        Assert.False(panel.GetComponent<ButtonClickScript>().enabled);
        Run(3.0f);
        Assert.Equal(1.0f, panel.transform.position.x, 2);
        Assert.True(panel.GetComponent<ButtonClickScript>().enabled);
        // Two more clicks would reach -1.0, but the panel stops at 0.5, the lower end of its
        // range.
        Click(arrow);
        Click(arrow);
        Run(3.0f);
        Assert.Equal(0.5f, panel.transform.position.x, 2);

        // After the rebuild, the panel starts at 0.5 rather than 2.0, so the scrolled target
        // survives the reload. An offset of 5 from 0.5 is then capped at 2.0.
        StartScene(build);
        Assert.Equal(0.5f, panel.transform.position.x, 2);
        arrow.GetComponent<ArrowScrollButtonScript>().m_ScrollOffset = 5.0f;
        Click(arrow);
        Run(3.0f);
        Assert.Equal(2.0f, panel.transform.position.x, 2);
    }

    /// <summary>
    /// Loads the main menu with a bare camera that carries CameraUpdateScript, and returns that
    /// camera.
    /// </summary>
    private static Camera Camera()
    {
        Camera camera = null;
        StartScene(() =>
        {
            camera = new GameObject("Camera").AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraUpdateScript>();
        });
        return camera;
    }

    [Fact]
    public void TheCameraStartsEighteenBackAndEasesToItsOriginAfterTheWait()
    {
        Camera camera = Camera();
        // The camera is expected at z -18 on load, still there after 2.4 s, and near 0 about 3 s
        // later.
        Assert.Equal(-18.0f, camera.transform.position.z);
        Run(2.4f);
        Assert.Equal(-18.0f, camera.transform.position.z);
        Run(3.0f);
        Assert.Equal(0.0f, camera.transform.position.z, 1);
    }

    [Fact]
    public void AnAdManagerMovesTheOriginSmallScreensWidenTheViewAndShakeIsCapped()
    {
        // Platform and a 320 x 480 screen are set before the scene loads, because the field of
        // view is already expected to be 45 right after loading.
        Host.Platform = RuntimePlatform.Android;
        Host.ScreenWidth = 320.0f;
        Host.ScreenHeight = 480.0f;
        Camera camera = null;
        StartScene(() =>
        {
            Tagged("AdManager").AddComponent<AdManagerScript>();
            camera = new GameObject("Camera").AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraUpdateScript>();
        });
        Assert.Equal(45.0f, camera.fieldOfView, 3);
        Run(6.0f);
        // With an AdManager present, the eased origin is expected at y 1 and z -2 instead of the
        // plain z 0.
        Assert.Equal(1.0f, camera.transform.position.y, 2);
        Assert.Equal(-2.0f, camera.transform.position.z, 2);

        // A shake of 30 in x is expected to move the camera only between 0.1 and 2 from centre
        // over 60 frames. Abs makes the check hold whichever side the shake reaches.
        Messenger<Vector3>.Broadcast("camshake", new Vector3(30.0f, 0.0f, 0.0f));
        float widest = 0.0f;
        for (int i = 0; i < 60; i++)
        {
            Run(Frame);
            widest = Mathf.Max(widest, Mathf.Abs(camera.transform.position.x));
        }
        Assert.InRange(widest, 0.1f, 2.0f);
    }

    [Fact]
    public void CamTrackFollowsTheTargetAtTheOriginsDepth()
    {
        Camera camera = Camera();
        // The camera first settles at its origin. After tracking, it is expected at the target's x
        // and y, at depth 0, with a field of view of 35.
        Run(3.0f);
        GameObject target = new GameObject("Dog");
        target.transform.position = new Vector3(5.0f, 2.0f, 0.0f);
        Messenger<GameObject>.Broadcast("camtrack", target);
        Run(5.0f);
        Assert.Equal(5.0f, camera.transform.position.x, 1);
        Assert.Equal(2.0f, camera.transform.position.y, 1);
        Assert.Equal(0.0f, camera.transform.position.z, 1);
        Assert.Equal(35.0f, camera.fieldOfView, 0);
    }

    [Fact]
    public void ALinkOpensTheURLOfTheRunningPlatformOrOnlyPlaysTheSound()
    {
        int sounds = 0;
        // Counts click sounds across the three platform clicks. The final assert expects one sound
        // per click, including on the platform that has no URL.
        Messenger.AddListener("buttonclicksound", () => sounds++);
        GameObject link = null;
        StartScene(() =>
        {
            link = Button("Link");
            URLButtonScript url = link.AddComponent<URLButtonScript>();
            url.m_AndroidURL = "market://android";
            url.m_iOSURL = "itms://ios";
        });
        // Each platform maps to its expected captured output: Android and iPhone open their own
        // URL, and the web player prints nothing.
        Dictionary<RuntimePlatform, string> opened = new Dictionary<RuntimePlatform, string>
        {
            { RuntimePlatform.Android, "OpenURL: market://android" },
            { RuntimePlatform.IPhonePlayer, "OpenURL: itms://ios" },
            { RuntimePlatform.WindowsWebPlayer, string.Empty }
        };
        foreach (KeyValuePair<RuntimePlatform, string> platform in opened)
        {
            // The platform is changed after load and takes effect on the next click, so the URL is
            // chosen at click time.
            Host.Platform = platform.Key;
            Assert.Equal(platform.Value, Output(() => Click(link)).Trim());
        }
        Assert.Equal(3, sounds);
    }
}
