/*
 * Checks the small scripts that run on the engine alone: material and texture swaps, GUI texture
 * placement, the SystemTime clock and the static audio helpers. Each test resets the player and
 * builds its objects inside the level-load callback, so the components start on objects already
 * set up. Named gives a material and its texture the same name, so checks can tell materials apart
 * by name, and AudioScene builds one audio controller with a music and a sound category for the
 * audio tests.
 */
using System;
using System.Linq;
using System.Threading;
using BelvoNex;
using UnityEngine;
using Xunit;

/// <summary>The scripts that need nothing but the engine.</summary>
public class EngineJobsTests
{
    static Material Named(string name)
    {
        // The texture carries the material's name too, so mainTexture.name shows which material a
        // renderer uses.
        return new Material { name = name, mainTexture = new Texture2D(1, 1) { name = name } };
    }

    [Fact]
    public void SharedMaterialTakesTheFirstSlotsAndLaterSlotsKeepTheirs()
    {
        Player.Reset();
        Material a = Named("a"), b = Named("b"), c = Named("c"), x = Named("x"), y = Named("y");
        Renderer box = null;
        Player.LoadLevel(0, () =>
        {
            GameObject go = new GameObject("Box");
            box = go.AddComponent<Renderer>();
            box.sharedMaterials = new[] { a, b, c };
            // Two shared materials replace the first two slots of three, so slot three keeps c.
            go.AddComponent<SharedMaterial>().materialsShare = new[] { x, y };
        });

        Assert.Equal(new[] { x, y, c }, box.sharedMaterials);
    }

    [Fact]
    public void ChangeSharedMaterialPutsOnOneOfItsMaterials()
    {
        Player.Reset();
        Material[] choices = { Named("red"), Named("green") };
        Renderer box = null;
        Player.LoadLevel(0, () =>
        {
            GameObject go = new GameObject("Box");
            box = go.AddComponent<Renderer>();
            box.sharedMaterial = Named("grey");
            // The renderer starts grey; after loading it must hold one of the two choices.
            go.AddComponent<ChangeSharedMaterial>().sharedMaterials = choices;
        });

        Assert.Contains(box.sharedMaterial, choices);
    }

    [Fact]
    public void ChangeTextureChangesOnlyItsOwnObject()
    {
        Player.Reset();
        Material shared = Named("plain");
        Texture2D[] choices = { new Texture2D(1, 1) { name = "spots" }, new Texture2D(1, 1) { name = "stripes" } };
        Renderer changed = null, other = null;
        Player.LoadLevel(0, () =>
        {
            changed = new GameObject("Changed").AddComponent<Renderer>();
            changed.sharedMaterial = shared;
            changed.gameObject.AddComponent<ChangeTexture>().myTextures = choices;
            other = new GameObject("Other").AddComponent<Renderer>();
            other.sharedMaterial = shared;
        });
        // One frame runs before the checks, so the texture change has happened by then.
        Player.Frame();

        Assert.Contains(changed.material.mainTexture, choices);
        // The other renderer still shows plain: only the changed object's own material gets the
        // new texture, not the material the two share.
        Assert.Equal("plain", other.sharedMaterial.mainTexture.name);
    }

    /// <summary>
    /// Builds a Button object with a GUITexture and the placing component T, and returns the
    /// texture's pixel rectangle after the level is loaded.
    /// </summary>
    static Rect Placed<T>() where T : Component
    {
        Player.Reset();
        GUITexture texture = null;
        Player.LoadLevel(0, () =>
        {
            texture = new GameObject("Button").AddComponent<GUITexture>();
            texture.gameObject.AddComponent<T>();
        });
        return texture.pixelInset;
    }

    [Fact]
    public void GuiTexturesArePlacedForTheScreenSize()
    {
        Rect fire = Placed<GUITexturePlacingFire>();
        // Values are rounded to two places, as the placement is worked out in floats for the
        // screen size.
        Assert.Equal(new[] { 1143.33f, 123.33f, 133.33f, 133.33f }, new[] { fire.x, fire.y, fire.width, fire.height }.Select(v => (float)Math.Round(v, 2)));

        Rect joystick = Placed<GUITexturePlacingJoystick>();
        Assert.Equal(new[] { 146.67f, 146.67f, 133.33f, 133.33f }, new[] { joystick.x, joystick.y, joystick.width, joystick.height }.Select(v => (float)Math.Round(v, 2)));
    }

    [Fact]
    public void SystemTimeReadsTheClockAndTimeSinceLaunchGrows()
    {
        // Ticks count 100-nanosecond steps, so times 1e-7 gives seconds; SystemTime.time must be
        // within a second of that.
        Assert.InRange(SystemTime.time, DateTime.UtcNow.Ticks * 1e-7 - 1, DateTime.UtcNow.Ticks * 1e-7 + 1);
        double before = SystemTime.timeSinceLaunch;
        Thread.Sleep(20);
        // After sleeping 20 milliseconds at least 15 must have passed, leaving slack for timer
        // resolution.
        Assert.True(SystemTime.timeSinceLaunch - before >= 0.015);
    }

    static void AudioScene()
    {
        Player.Reset();
        Player.LoadLevel(0, () =>
        {
            AudioController audio = new GameObject("Audio").AddComponent<AudioController>();
            audio.AudioCategories = new[]
            {
                new AudioCategory { Name = "Game Music", AudioItems = new[] { new AudioItem { Name = "Song A" }, new AudioItem { Name = "Song B" } } },
                new AudioCategory { Name = "Sounds", AudioItems = new[] { new AudioItem { Name = "Coin" } } },
            };
            // The playlist names the two songs of the Game Music category in the order they play.
            audio.musicPlaylist = new[] { "Song A", "Song B" };
        });
    }

    [Fact]
    public void MusicAndSoundsFollowTheirOwnSwitches()
    {
        AudioScene();
        PlayerPrefs.SetInt("MusicActive", 0);
        // With music off PlayMusic prints nothing, even for a sound item, while PlaySound still
        // plays Coin.
        Assert.Equal("", Printed.During(() => AudioControllerGame.PlayMusic("Coin")));
        Assert.Contains("play Coin", Printed.During(() => AudioControllerGame.PlaySound("Coin")));

        PlayerPrefs.SetInt("SoundsActive", 0);
        PlayerPrefs.SetInt("MusicActive", 1);
        // With sounds off and music on, a random sound prints nothing while PlayMusic plays Coin.
        Assert.Equal("", Printed.During(() => AudioControllerGame.PlaySoundCatRandom("Sounds")));
        Assert.Contains("play Coin", Printed.During(() => AudioControllerGame.PlayMusic("Coin")));
    }

    [Fact]
    public void ThePlaylistPlaysInTurnAndStopsWhenMusicIsOff()
    {
        AudioScene();
        Assert.Contains("play Song A", Printed.During(AudioControllerGame.StartPlayList));
        // Each call to StartPlayList stops the song playing and starts the next in the list.
        string next = Printed.During(AudioControllerGame.StartPlayList);
        Assert.Contains("stop Song A", next);
        Assert.Contains("play Song B", next);

        PlayerPrefs.SetInt("MusicActive", 0);
        // With music off the call only stops the current song and leaves no Game Music object
        // playing.
        Assert.Contains("stop Song B", Printed.During(AudioControllerGame.StartPlayList));
        Assert.Empty(AudioController.GetPlayingAudioObjectsInCategory("Game Music", true));
    }

    [Fact]
    public void ARandomItemOfANamedCategoryPlaysAndStopAudioStopsIt()
    {
        AudioScene();
        // An unknown category plays nothing and prints nothing.
        Assert.Equal("", Printed.During(() => AudioControllerGame.PlayMusicCatRandom("No Such Category")));
        Assert.Contains("play Song", Printed.During(() => AudioControllerGame.PlayMusicCatRandom("Game Music")));
        Assert.Contains("play Coin", Printed.During(() => AudioControllerGame.PlaySoundCatRandom("Sounds")));
        Assert.Contains("stop Coin", Printed.During(() => AudioControllerGame.StopAudio("Coin")));
    }
}
