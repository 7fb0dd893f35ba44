/*
 * Plays scene 2 through the same input a player gives. Load brings the level in without a frame,
 * and Play sets the level number to 2, which shows no tutorial, and runs 3.5 seconds until the
 * countdown has given control. Hold, Release and Click press the mouse at a named object's screen
 * point; Touch and Away move the leader onto an object or clear of everything for one frame, so
 * contact is checked without steering. Watch gathers every screen line at 30 frames a second,
 * catching labels that show only for a moment, and the tests read the static state of ViralLeader
 * and TutorialController.
 */
using System.Collections.Generic;
using System.Linq;
using BelvoNex;
using UnityEngine;
using Xunit;

/// <summary>The level, scene 2, played as a player would.</summary>
public class LevelTests
{
    /// <summary>The level as loaded, before its first frame.</summary>
    static void Load()
    {
        Player.Reset();
        Player.LoadLevel(2, Scenes.Level);
    }

    /// <summary>A level without a tutorial, run until the leader can be controlled.</summary>
    static void Play()
    {
        Load();
        // Set after the load but before the first frame, so the level starts as level 2.
        LevelConstructor.instance.levelNumber = 2;
        Player.Run(3.5f);
    }

    static GameObject Find(string name) { return GameObject.Find(name); }
    static Transform Leader { get { return ViralLeader.instance.transform; } }

    static void Hold(string name)
    {
        // ScreenPoint gives no value for an object not on screen, and Value then throws, which
        // fails the test.
        Player.MouseDown(Scenes.ScreenPoint(name).Value);
        Player.Frame();
    }

    static void Release()
    {
        Player.MouseUp();
        Player.Frame();
    }

    static void Click(string name)
    {
        Hold(name);
        Release();
    }

    /// <summary>Every line on the screen over that many seconds.</summary>
    static List<string> Watch(float seconds)
    {
        List<string> seen = new List<string>();
        // Thirty frames per second, the rate the movement checks assume.
        for (int i = 0; i < seconds * 30; i++)
        {
            Player.Frame();
            seen.AddRange(Player.Screen());
        }
        return seen;
    }

    static void Touch(string name)
    {
        // One frame lets the contact with the object be handled.
        Leader.position = Find(name).transform.position;
        Player.Frame();
    }

    static void Away()
    {
        // A point clear of the level's objects, used to end a contact before touching something
        // again.
        Leader.position = new Vector3(-20, 0, -20);
        Player.Frame();
    }

    [Fact]
    public void TheLevelShowsTaskAndTutorialPagesThenCountsDownToControl()
    {
        Load();
        Player.Run(0.1f);
        Renderer view = Find("Tutorial View").GetComponent<Renderer>();
        Assert.True(view.enabled);
        // The first page shows the move tutorial and only the red-follower task.
        Assert.Equal("tutorial_move", view.material.mainTexture.name);
        Assert.True(Find("Task Red Follower").activeSelf);
        Assert.Null(Find("Task Any Follower"));

        Click("Tutorial Button");
        Player.Run(0.3f);
        Assert.Equal("tutorial_gather", view.material.mainTexture.name);
        // The second page shows the gather tutorial; the level has not started yet.
        Assert.False(ViralLeader.isLevelStarted);

        List<string> seen = null;
        string sounds = Printed.During(() =>
        {
            Click("Tutorial Button");
            seen = Watch(3.4f);
        });
        Assert.False(view.enabled);
        Assert.True(ViralLeader.isLevelStarted);
        foreach (string count in new[] { "3", "2", "1", "Go!" })
        {
            Assert.Contains(seen, line => line.StartsWith("label \"" + count + "\""));
        }
        // One Pulse Meter 123 sound plays for each of 3, 2 and 1, then one GO sound.
        Assert.Equal(3, sounds.Split('\n').Count(line => line.Contains("play Pulse Meter 123")));
        Assert.Contains("play Pulse Meter GO", sounds);
        // Control is not given at Go! itself; 0.4 seconds later it is.
        Assert.False(ViralLeader.instance.canControlLeader);

        Player.Run(0.4f);
        Assert.True(ViralLeader.instance.canControlLeader);
    }

    [Fact]
    public void ATutorialShowsOncePerLevelAndALevelWithoutOneCountsDownAtOnce()
    {
        Load();
        Player.Frame();
        // On a first load of the level the tutorial is shown.
        Assert.True(TutorialController.isEnabledTutorial);

        // The same level again: the tutorial object is kept, and remembers it.
        Player.LoadLevel(2, Scenes.Level);
        Player.Frame();
        Assert.False(TutorialController.isEnabledTutorial);
        Assert.True(ViralLeader.isLevelStarted);

        Play();
        Assert.False(TutorialController.isEnabledTutorial);
        Assert.True(ViralLeader.instance.canControlLeader);
    }

    [Fact]
    public void HeldButtonsMoveAndTurnTheLeaderUntilReleased()
    {
        Load();
        Player.Frame();
        Assert.False(Find("Move Forward").GetComponent<Renderer>().enabled);

        Play();
        // The move buttons are hidden until control is given.
        Assert.True(Find("Move Forward").GetComponent<Renderer>().enabled);
        // The press frame and 30 more, at 5 units or 100 degrees a second.
        Hold("Move Forward");
        Player.Run(1);
        Release();
        Player.Run(1);
        // 31 frames at 5 units a second over 30 frames give 31 times 5 over 30, about 5.17; the
        // second after release adds nothing.
        Assert.Equal(31 * 5 / 30f, Leader.position.z, 2);

        Hold("Move Back");
        Player.Run(1);
        Release();
        // Holding back for the same time brings the leader to z 0 again.
        Assert.Equal(0, Leader.position.z, 2);

        Hold("Turn Right");
        Player.Run(1);
        Release();
        // 31 frames at 100 degrees a second give about 103.3 degrees, undone by Turn Left.
        Assert.Equal(31 * 100 / 30f, Leader.eulerAngles.y, 1);

        Hold("Turn Left");
        Player.Run(1);
        Release();
        Assert.Equal(0, Leader.eulerAngles.y % 360, 1);
    }

    [Fact]
    public void ATouchHoldsAButtonUntilItsFingerLifts()
    {
        Play();
        Vector3 button = Scenes.ScreenPoint("Move Forward").Value;
        // Began, 30 Moved and Ended give the same 31 frames of movement as the mouse hold.
        Player.Touch(new Touch { position = button, phase = TouchPhase.Began });
        Player.Frame();
        for (int i = 0; i < 30; i++)
        {
            Player.Touch(new Touch { position = button, phase = TouchPhase.Moved });
            Player.Frame();
        }
        Player.Touch(new Touch { position = button, phase = TouchPhase.Ended });
        Player.Frame();
        Player.Run(1);
        Assert.Equal(31 * 5 / 30f, Leader.position.z, 2);
    }

    [Fact]
    public void TouchedFollowersJoinTheChainAndTrailTheLeader()
    {
        Play();
        Hold("Move Forward");
        Player.Run(1.5f);
        Release();

        // Forward for 1.5 seconds gathers followers 1 and 2 in that order, trailing 1.5 and 3
        // units behind the leader along z.
        Assert.Equal(new[] { Find("Follower 1").transform, Find("Follower 2").transform }, ViralLeader.instance.followers);
        Assert.Equal(Leader.position.z - 1.5f, Find("Follower 1").transform.position.z, 2);
        Assert.Equal(Leader.position.z - 3f, Find("Follower 2").transform.position.z, 2);

        // The animation events of a follower's model switch the chain's colliders.
        Find("Follower 1 Model").SendMessage("DisableViralLeaderCollider");
        // The event from one follower's model switches the collider of the other follower too.
        Assert.False(Find("Follower 2").GetComponent<Collider>().enabled);
        Find("Follower 2 Model").SendMessage("EnableViralLeaderCollider");
        Assert.True(Find("Follower 1").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ADancerBreaksAFollowerOutOfTheChainOnlyWithEnoughForce()
    {
        Play();
        Hold("Move Forward");
        // 0.7 seconds forward gathers only follower 1.
        Player.Run(0.7f);
        Release();
        Transform follower = Find("Follower 1").transform;
        Assert.Contains(follower, ViralLeader.instance.followers);
        ViralBreakingForce dancer = Find("Dancer").GetComponent<ViralBreakingForce>();

        // The follower trails onto the dancer, at a force below its break force of 50.
        dancer.Force = 49.9f;
        // Placed here, the leader makes the follower trail onto the dancer.
        Leader.position = new Vector3(1.5f, 0, 21.6f);
        Player.Run(0.1f);
        Assert.Contains(follower, ViralLeader.instance.followers);

        Away();
        // A force of exactly 50 breaks the follower out, so the break force itself is enough, and
        // the dancer's angry animation plays.
        dancer.Force = 50;
        Leader.position = new Vector3(1.5f, 0, 21.6f);
        Player.Run(0.1f);
        Assert.DoesNotContain(follower, ViralLeader.instance.followers);
        Animation dance = Find("Dancer").GetComponent<Animation>();
        Assert.True(dance["dancer_angry"].enabled);
    }

    [Fact]
    public void JewelsAreCountedShownAndRemoved()
    {
        Play();
        List<string> seen = new List<string>();
        string sounds = Printed.During(() =>
        {
            Hold("Move Forward");
            seen.AddRange(Watch(1.9f));
            // After 1.9 seconds one jewel is taken: its effect is on and only the first icon is
            // lit.
            Assert.Equal(1, ViralLeader.jewelCount);
            Assert.True(Find("Jewel 1 Effect").activeSelf);
            Assert.True(Find("Jewel Icon 1").GetComponent<Renderer>().enabled);
            Assert.False(Find("Jewel Icon 2").GetComponent<Renderer>().enabled);
            seen.AddRange(Watch(1.5f));
            Release();
            seen.AddRange(Watch(4));
        });

        Assert.Equal(3, ViralLeader.jewelCount);
        // Three jewels play Coin Magic three times and show each count, then GREAT!, and their
        // objects are removed.
        Assert.Equal(3, sounds.Split('\n').Count(line => line.Contains("play Coin Magic")));
        foreach (string message in new[] { "1 JEWEL!", "2 JEWELS!", "3 JEWELS!", "GREAT!" })
        {
            Assert.Contains(seen, line => line.StartsWith("label \"" + message + "\""));
        }
        Assert.True(Find("Jewel Icon 3").GetComponent<Renderer>().enabled);
        Assert.Null(Find("Jewel 1"));
        Assert.Null(Find("Jewel 3"));
    }

    [Fact]
    public void BonusPickupsMoveTheCubesAddAFollowerAndTime()
    {
        Play();
        Touch("Disco Ball");
        // The disco ball starts the dancer's up-down animation and is hidden.
        Assert.True(Find("Dancer").GetComponent<Animation>()["CubeDancerUpDownAnim_0"].enabled);
        Assert.False(Find("Disco Ball").GetComponent<Renderer>().enabled);

        Touch("Tickets");
        // An extra frame lets the ticket's new follower be created 1.5 units from the leader.
        Player.Frame();
        Transform created = ViralLeader.instance.followers.Single();
        Assert.Equal("Follower Prefab(Clone)", created.name);
        Assert.Equal(1.5f, Vector3.Distance(created.position, Leader.position), 2);

        Touch("Chronometer");
        // The chronometer sets the game time to 90.
        Assert.Equal(90, ViralLeader.gameTimeDuration);

        string surprise = Printed.During(() => Touch("Surprise"));
        Assert.Contains("don't know unknown surprise", surprise);
        // Contains with a predicate calls Watch(1) once per message until one matches, so it
        // watches up to five seconds for any of the surprise messages.
        Assert.Contains(new[] { "Cubes Move Down", "New Bird Created", "+30 Seconds", "Speed UP 2X", "Speed DOWN 2X" },
                        message => Watch(1).Any(line => line.Contains(message)));
    }

    [Fact]
    public void DrinkAndHamburgerAlternateAndARefusedOneStays()
    {
        Load();
        // The copy is made before the first frame, so it starts with the level like the first
        // drink.
        GameObject secondDrink = (GameObject)Object.Instantiate(Find("Drink"));
        secondDrink.transform.position = new Vector3(-8, 0, 14);
        LevelConstructor.instance.levelNumber = 2;
        Player.Run(3.5f);

        Touch("Drink");
        Assert.Equal(10, ViralLeader.instance.moveSpeed);

        // While the speed is 10 the second drink is refused: it stays visible and its message is
        // shown.
        Touch(secondDrink.name);
        Assert.Equal(10, ViralLeader.instance.moveSpeed);
        Assert.True(secondDrink.GetComponent<Renderer>().enabled);
        Assert.Contains(Watch(2), line => line.Contains("Drink: TRY AFTER HUMBURGER"));

        Touch("Hamburger");
        // The hamburger brings the speed back to 5.
        Assert.Equal(5, ViralLeader.instance.moveSpeed);
        // The leader leaves the hamburger before touching the drink again, which now sets the
        // speed to 10.
        Away();
        Touch(secondDrink.name);
        Assert.Equal(10, ViralLeader.instance.moveSpeed);
    }

    [Fact]
    public void TheLevelIsWonWithAFollowerLeftAndTheWinnerWalksTheTargetsInALoop()
    {
        Play();
        Hold("Move Forward");
        Player.Run(0.7f);
        Release();
        // After 59 seconds the level is still on and the start sign still stands; the 60th second
        // ends it with a win.
        Player.Run(59);
        Assert.False(ViralLeader.isLevelFinished);
        Assert.True(Find("Start Sign") != null);

        Player.Run(1);
        Assert.True(ViralLeader.isLevelFinished);
        Assert.True(ViralLeader.isPlayerWin);
        Assert.Null(Find("Start Sign"));
        Assert.False(Find("Move Forward").GetComponent<Renderer>().enabled);
        Assert.True(ViralLeader.instance.userObject.GetComponent<Animation>()["user_walk"].enabled);

        int frames = 0;
        // Up to 600 frames, twenty seconds at 30 a second, are allowed to reach Target 3.
        while (Vector3.Distance(Leader.position, Find("Target 3").transform.position) > 0.25f && frames++ < 600)
        {
            Player.Frame();
        }
        Assert.True(frames < 600);
        Player.Run(1);
        // One second later x is below 4.5, as the walk goes on from Target 3.
        Assert.True(Leader.position.x < 4.5f);
    }

    [Fact]
    public void TheLevelIsLostWithoutFollowersAndAHeldButtonIsReleased()
    {
        Play();
        Hold("Turn Left");
        // Turning on the spot for 60 seconds gathers no follower, so the level is lost.
        Player.Run(60);
        Assert.True(ViralLeader.isLevelFinished);
        Assert.False(ViralLeader.isPlayerWin);
        MoveTurnButton turn = Find("Turn Left").GetComponent<MoveTurnButton>();
        // The held button is released and hidden at the end.
        Assert.False(turn.isButtonPressed);
        Assert.False(turn.GetComponent<Renderer>().enabled);

        Vector3 end = Leader.position;
        Quaternion facing = Leader.rotation;
        Player.Run(2);
        // For two more seconds the leader neither moves nor turns, though the button was held.
        Assert.Equal(end, Leader.position);
        Assert.Equal(facing.eulerAngles, Leader.rotation.eulerAngles);
    }

    [Fact]
    public void TheViewButtonSwitchesTheLeadersCameraBetweenTopAndBack()
    {
        Play();
        Camera cam = ViralLeader.instance.cameraTransform.GetComponent<Camera>();
        Click("View Button");
        Player.Run(2);
        Assert.True(cam.orthographic);
        // The first press gives the orthographic top view at height 12; the second the perspective
        // back view at height 3 and 6 behind.
        Assert.Equal(12, cam.transform.localPosition.y, 0);

        Click("View Button");
        Player.Run(2);
        Assert.False(cam.orthographic);
        Assert.Equal(3, cam.transform.localPosition.y, 0);
        Assert.Equal(-6, cam.transform.localPosition.z, 0);

        // From a camera tilted a little up, the back view (tilted down) is reached the short way.
        cam.transform.rotation = Quaternion.Euler(-5, 0, 0);
        Player.Frame();
        // One frame later the camera looks level or slightly down.
        Assert.InRange(cam.transform.forward.y, -0.35f, 0.1f);
    }

    [Fact]
    public void TheMusicButtonRestartsThePlaylist()
    {
        Play();
        // The first press plays Music 1; the next stops it and plays Music 2.
        Assert.Contains("play Music 1", Printed.During(() => Click("Music Button")));
        string next = Printed.During(() => Click("Music Button"));
        Assert.Contains("stop Music 1", next);
        Assert.Contains("play Music 2", next);
    }

    [Fact]
    public void TheBillboardTurnsTowardTheLeadersCamera()
    {
        Play();
        Hold("Turn Right");
        Player.Run(0.2f);
        Release();
        float yaw = ViralLeader.instance.cameraTransform.rotation.eulerAngles.y;
        // Turning right for 0.2 seconds turns the camera more than 10 degrees.
        Assert.True(yaw > 10);
        // The billboard's yaw is the camera's plus 180, wrapped into 0 to 360; a camera at 20
        // degrees gives 200.
        Assert.Equal((yaw + 180) % 360, Find("Billboard").transform.eulerAngles.y, 1);
    }
}
