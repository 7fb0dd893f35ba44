/*
 * Drives the menu scene through a test player with mouse, touch and button input, then checks the
 * level manager's mode and page, which objects exist, and the text drawn on screen. Every test
 * starts from Menu, which resets the player and loads level 1 as the menu scene, so no test
 * depends on another. Tap, Swipe and Created each wrap one input together with the Player.Frame
 * calls that follow it. Asserts read LevelManager.instance, GameObject.Find and the lines returned
 * by Player.Screen.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DraraDor;
using JalbeNor;
using UnityEngine;
using Xunit;

/// <summary>The menu, scene 1: the level groups and the Level Completed banner.</summary>
public class MenuTests
{
    /// <summary>
    /// Reset comes before LoadLevel so each test begins from a fresh player, and one Frame runs
    /// before any input is sent.
    /// </summary>
    static void Menu()
    {
        Player.Reset();
        Player.LoadLevel(1, Scenes.Menu);
        Player.Frame();
    }

    /// <summary>
    /// Press and release are separated by a frame each, so they never land on the same frame.
    /// </summary>
    static void Tap(Vector3 screenPoint)
    {
        Player.MouseDown(screenPoint);
        Player.Frame();
        Player.MouseUp();
        Player.Frame();
    }

    /// <summary>
    /// Reading Value assumes the named object has a screen point; if ScreenPoint returns null, this
    /// throws.
    /// </summary>
    static void Tap(string name) { Tap(Scenes.ScreenPoint(name).Value); }

    /// <summary>
    /// Drags horizontally by the given pixels between press and release; a negative value such as
    /// -320 drags left, which the tests use to move to the next group page.
    /// </summary>
    static void Swipe(string name, float by)
    {
        Vector3 from = Scenes.ScreenPoint(name).Value;
        Player.MouseDown(from);
        Player.Frame();
        Player.MouseMove(from + new Vector3(by, 0, 0));
        Player.Frame();
        Player.MouseUp();
        Player.Frame();
    }

    /// <summary>
    /// The object is looked up on every read, so each assert sees the renderer's current enabled
    /// flag.
    /// </summary>
    static Renderer Back { get { return GameObject.Find("Back To Groups").GetComponent<Renderer>(); } }

    [Fact]
    public void SwipingTurnsTheGroupsATapOpensItsLevelsAndBackReturnsToTheFirstGroupAfterItsDelay()
    {
        Menu();
        Assert.False(Back.enabled);

        Swipe("Group 1", -320);
        Assert.Equal(LevelManager.Mode.ShowGroups, LevelManager.instance.mode);
        Assert.Null(GameObject.Find("Group 1"));
        Tap("Group 2");
        Assert.Equal(LevelManager.Mode.ShowLevels, LevelManager.instance.mode);
        Assert.NotNull(GameObject.Find("Level 2-2"));
        Assert.Null(GameObject.Find("Group 2"));
        Assert.True(Back.enabled);

        // Right after the tap the mode is still ShowLevels; only after 0.4 s of run time has it
        // returned to ShowGroups, on page 1 of 2.
        Tap("Back To Groups");
        Assert.Equal(LevelManager.Mode.ShowLevels, LevelManager.instance.mode);
        Player.Run(0.4f);
        Assert.Equal(LevelManager.Mode.ShowGroups, LevelManager.instance.mode);
        Assert.Equal(1, LevelManager.instance.currentPage);
        Assert.Equal(2, LevelManager.instance.countPages);
        Assert.NotNull(GameObject.Find("Group 1"));
        Assert.Null(GameObject.Find("Levels of Group 2"));
        Assert.False(Back.enabled);
    }

    [Fact]
    public void BackToGroupsIgnoresTapsOutsideTheLevelListAndOutsideItsRect()
    {
        Menu();
        Vector3 back = Scenes.ScreenPoint("Back To Groups").Value;
        // Tapping Back while the groups are shown leaves the mode at ShowGroups, even after 0.5 s.
        Tap(back);
        Player.Run(0.5f);
        Assert.Equal(LevelManager.Mode.ShowGroups, LevelManager.instance.mode);

        // A swipe, here by touch, past the last group page stays on it.
        Swipe("Group 1", -320);
        Vector3 page = Scenes.ScreenPoint("Group 2").Value;
        // A touch dragged 320 pixels left from page 2 would go past the last page, so currentPage
        // stays 2; a swipe right by 320 then returns to page 1.
        Player.Touch(new Touch { position = page, phase = TouchPhase.Began });
        Player.Frame();
        Player.Touch(new Touch { position = page - new Vector3(320, 0, 0), phase = TouchPhase.Ended });
        Player.Frame();
        Assert.Equal(2, LevelManager.instance.currentPage);
        Swipe("Group 2", 320);
        Assert.Equal(1, LevelManager.instance.currentPage);

        Tap("Group 1");
        // A point 200 pixels right of Back falls outside its rect, so the levels stay shown.
        Tap(new Vector3(back.x + 200, back.y, 0));
        Player.Run(0.5f);
        Assert.Equal(LevelManager.Mode.ShowLevels, LevelManager.instance.mode);
    }

    [Fact]
    public void TheQuitMenuResumesOrQuits()
    {
        Menu();
        Player.PressButton("Resume");
        Player.Frame();
        Assert.Null(GameObject.Find("Quit Menu"));

        Menu();
        Player.PressButton("Quit");
        Player.Frame();
        Assert.True(Player.Quitting);
    }

    /// <summary>
    /// Runs two frames after the press before returning the drawn lines, which callers search for
    /// the banner's quoted text.
    /// </summary>
    static string[] Created(string button)
    {
        Player.PressButton(button);
        Player.Frame();
        Player.Frame();
        return Player.Screen();
    }

    static int ShownScore()
    {
        // Parses the digits from the first screen line matching "Score: n"; First throws if no
        // line shows a score.
        return int.Parse(Player.Screen().Select(line => Regex.Match(line, "Score: (\\d+)")).First(m => m.Success).Groups[1].Value);
    }

    [Fact]
    public void TheBannerShowsWhatItWasGivenAndCountsTheScoreUp()
    {
        Menu();
        string[] screen = Created("Create Level Success");
        Assert.Contains("texture banner_background", string.Join("\n", screen));
        Assert.Contains(screen, line => line.Contains("\"LEVEL COMPLETED\""));
        Assert.Contains(screen, line => line.Contains("\"Stars: 2 of 3\""));
        Assert.DoesNotContain(screen, line => line.Contains("NEW RECORD"));
        // The shown score counts up over time: 0 to 10 at once, 180 to 210 after 1.5 s, and 387
        // after 3.5 s in total.
        Assert.InRange(ShownScore(), 0, 10);
        Player.Run(1.5f);
        Assert.InRange(ShownScore(), 180, 210);
        Player.Run(2);
        Assert.Equal(387, ShownScore());

        // Set before the fail banner is created, so that banner shows NEW RECORD!; Single then
        // checks there is only one LevelCompleted after both banners were created.
        GameObject.Find("Test Values").GetComponent<TestValues>().hasNewRecord = true;
        screen = Created("Create Level Fail");
        Assert.Contains(screen, line => line.Contains("\"LEVEL FAILED\""));
        Assert.Contains(screen, line => line.Contains("\"NEW RECORD!\""));
        Assert.Single(Object.FindObjectsOfType(typeof(LevelCompleted)));
    }

    [Fact]
    public void TheBannerValuesAreClamped()
    {
        Menu();
        TestValues values = GameObject.Find("Test Values").GetComponent<TestValues>();
        // Out-of-range inputs are clamped: 7 stars show as 3 of 3, a score of -5 becomes 0, and 0
        // seconds becomes 0.1.
        values.stars = 7;
        values.score = -5;
        values.secondsCountPoints = 0;
        string[] screen = Created("Create Level Success");
        Assert.Contains(screen, line => line.Contains("\"Stars: 3 of 3\""));
        Assert.Equal(0, LevelCompleted.score);
        Assert.Equal(0.1f, LevelCompleted.secondsCountPoints);
        Assert.Equal(0, ShownScore());
    }
}
