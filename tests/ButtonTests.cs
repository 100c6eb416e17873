/*
 * Drives an arrow button through simulated presses, releases, touches and level loads, and counts
 * the float "arrowscroll" broadcasts that its clicks produce. Each test builds the button through
 * ArrowButton, which registers the main menu scene, subscribes the counter and loads the scene.
 * The button and the counter are therefore live before any input.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// ButtonClickScript, as an arrow button's script adds it; each click broadcasts "arrowscroll".
/// </summary>
public class ButtonTests : SceneTest
{
    private int m_Clicks;

    private GameObject ArrowButton()
    {
        GameObject button = null;
        Host.AddScene("DogPile_Menu_MainMenu", () =>
        {
            button = Button("Arrow");
            button.AddComponent<ArrowScrollButtonScript>();
        });
        // The listener ignores the offset and only counts broadcasts. m_Clicks is an instance
        // field, and xUnit creates a new instance for each test, so every test counts from zero.
        Messenger<float>.AddListener("arrowscroll", offset => m_Clicks++);
        Load("DogPile_Menu_MainMenu");
        return button;
    }

    [Fact]
    public void PressAndReleaseOverTheButtonClicksOnceAndAPressOffItDoesNothing()
    {
        GameObject button = ArrowButton();
        Press(0.5f, 0.5f);
        Run(0.2f);
        // While the button is held it is expected to shrink below 0.1 in x, and no click fires
        // before the release.
        Assert.True(button.transform.localScale.x < 0.1f);
        Assert.Equal(0, m_Clicks);
        // Removing Fire1 from the held set stands for the release. Within half a second the click
        // is counted and the scale is back at 0.2.
        Host.HeldButtons.Remove("Fire1");
        Run(0.5f);
        Assert.Equal(1, m_Clicks);
        Assert.Equal(0.2f, button.transform.localScale.x, 2);

        // A press at (0.9, 0.9) is off the centred button, so releasing it there adds no click.
        Press(0.9f, 0.9f);
        Host.HeldButtons.Remove("Fire1");
        Run(0.1f);
        Assert.Equal(1, m_Clicks);
    }

    [Fact]
    public void APressOnlyButtonNeedsAFreshPress()
    {
        GameObject button = ArrowButton();
        // With OnlyAllowPress(true), a press that starts off the button and then moves over it
        // does not count. Only a fresh press on the button, as Click makes, counts.
        button.GetComponent<ButtonClickScript>().OnlyAllowPress(true);
        Press(0.9f, 0.9f);
        Host.MousePosition = new Vector3(0.5f * Host.ScreenWidth, 0.5f * Host.ScreenHeight, 0.0f);
        Run(0.1f);
        Host.HeldButtons.Remove("Fire1");
        Run(0.1f);
        Assert.Equal(0, m_Clicks);
        Click(button);
        Assert.Equal(1, m_Clicks);
    }

    [Fact]
    public void TouchesClickOnThePhonePlatforms()
    {
        GameObject button = ArrowButton();
        // The platform is switched after the scene has loaded. Click is still expected to register
        // on Android.
        Host.Platform = RuntimePlatform.Android;
        Click(button);
        Assert.Equal(1, m_Clicks);
    }

    [Fact]
    public void NoClickPassesAfterALoadLevelUntilALevelHasLoaded()
    {
        GameObject button = ArrowButton();
        // DontDestroyOnLoad keeps the same button alive across the scene change, so it can be
        // clicked both before and after the load.
        Object.DontDestroyOnLoad(button);
        Host.AddScene("DogPile_Menu_Options", () => { });
        // After a loadlevel broadcast, clicks are blocked. The block lifts only once the Options
        // scene has actually loaded.
        Messenger<string>.Broadcast("loadlevel", "DogPile_Menu_Options");
        Click(button);
        Assert.Equal(0, m_Clicks);
        Load("DogPile_Menu_Options");
        Click(button);
        Assert.Equal(1, m_Clicks);
    }
}
