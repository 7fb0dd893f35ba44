// Replacement for the audio add-on (Audio Toolkit): AudioController, AudioCategory, AudioItem and
// AudioObject, with the members the game scripts call. No sound is made: the controller keeps what
// is playing and prints each start, pause and stop (the speaker). While AudioListener.pause is set,
// a started item is silent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioItem
{
    public string Name;
}

public class AudioCategory
{
    public string Name;
    public AudioItem[] AudioItems = new AudioItem[0];
}

public class AudioObject
{
    internal AudioItem item;
    internal AudioCategory category;
    internal bool paused;

    public void DestroyAudioObject() { AudioController.Instance.Stopped(this); }
}

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioCategory[] AudioCategories = new AudioCategory[0];
    /// <summary>Names of the items the music playlist plays in turn.</summary>
    public string[] musicPlaylist = new string[0];

    readonly List<AudioObject> playing = new List<AudioObject>();
    AudioObject music;
    int playlistIndex = -1;

    void Awake() { Instance = this; }

    public static AudioObject Play(string audioID)
    {
        AudioCategory category = Instance.AudioCategories.FirstOrDefault(c => c.AudioItems.Any(i => i.Name == audioID));
        if (category == null)
        {
            Debug.LogWarning("Audio item not found: " + audioID);
            return null;
        }
        AudioObject audioObject = new AudioObject { item = category.AudioItems.First(i => i.Name == audioID), category = category };
        Instance.playing.Add(audioObject);
        Console.WriteLine("[speaker] play " + audioID + (AudioListener.pause ? " (silent: listener paused)" : ""));
        return audioObject;
    }

    public static void Stop(string audioID)
    {
        foreach (AudioObject o in Instance.playing.Where(o => o.item.Name == audioID).ToArray())
        {
            Instance.Stopped(o);
        }
    }

    /// <summary>Stops the playlist's current item and plays the next one.</summary>
    public static void PlayMusicPlaylist()
    {
        if (Instance.music != null)
        {
            Instance.Stopped(Instance.music);
        }
        Instance.playlistIndex = (Instance.playlistIndex + 1) % Instance.musicPlaylist.Length;
        Instance.music = Play(Instance.musicPlaylist[Instance.playlistIndex]);
    }

    public static void PauseCategory(string categoryName, float fadeOut)
    {
        foreach (AudioObject o in Instance.playing.Where(o => o.category.Name == categoryName && !o.paused))
        {
            o.paused = true;
            Console.WriteLine("[speaker] pause " + o.item.Name);
        }
    }

    public static AudioObject[] GetPlayingAudioObjectsInCategory(string categoryName, bool includePausedAudio)
    {
        return Instance.playing.Where(o => o.category.Name == categoryName && (includePausedAudio || !o.paused)).ToArray();
    }

    internal void Stopped(AudioObject audioObject)
    {
        if (playing.Remove(audioObject))
        {
            Console.WriteLine("[speaker] stop " + audioObject.item.Name);
        }
    }
}
