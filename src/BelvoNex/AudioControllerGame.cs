/*
 * Static front for AudioController that checks the "MusicActive" or "SoundsActive" PlayerPrefs
 * flag before anything plays. Both flags default to 1, so audio plays until a 0 is stored. Music
 * calls check "MusicActive" and sound calls check "SoundsActive". StopAudio passes straight
 * through with no flag check.
 */
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    /// Just used to prevent inner workings of AudioController to be called directly for noobs.
    /// </summary>
    public class AudioControllerGame : MonoBehaviour
    {
        /// <summary>
        /// When music is switched off, this calls StopPlayList rather than doing nothing, so a
        /// playlist that is already running is also silenced.
        /// </summary>
        public static void StartPlayList()
        {
            if (PlayerPrefs.GetInt("MusicActive", 1) == 1)
                AudioController.PlayMusicPlaylist();
            else
                AudioControllerGame.StopPlayList();
        }

        public static void StopPlayList()
        {
            AudioObject[] audioObjectsInCategory = AudioController.GetPlayingAudioObjectsInCategory("Game Music", true);
            // Each playing object in the "Game Music" category is destroyed first, and then the
            // category itself is paused.
            for (int index = 0; index < audioObjectsInCategory.Length; ++index)
            {
                audioObjectsInCategory[index].DestroyAudioObject();
            }
            AudioController.PauseCategory("Game Music", 0f);
        }

        public static void StopAudio(string audioId)
        {
            AudioController.Stop(audioId);
        }

        public static void PlayMusic(string musicId)
        {
            if (PlayerPrefs.GetInt("MusicActive", 1) == 1)
                AudioController.Play(musicId);
        }

        public static void PlaySound(string soundId)
        {
            if (PlayerPrefs.GetInt("SoundsActive", 1) == 1)
                AudioController.Play(soundId);
        }

        /// <summary>
        /// Plays one random item from every category whose Name equals categoryId. For example,
        /// with 4 items Random.Range(0, 4) picks an index from 0 to 3, because the int overload
        /// excludes the upper bound. If two categories share the name, one item from each plays.
        /// </summary>
        public static void PlayMusicCatRandom(string categoryId)
        {
            if (PlayerPrefs.GetInt("MusicActive", 1) == 1)
            {
                AudioCategory[] audioCategories = AudioController.Instance.AudioCategories;
                for (int index = 0; index < audioCategories.Length; ++index)
                {
                    AudioCategory audioCategory = audioCategories[index];
                    if (categoryId == audioCategory.Name)
                    {
                        AudioItem[] audioItems = audioCategory.AudioItems;
                        AudioController.Play(audioItems[Random.Range(0, audioItems.Length)].Name);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same selection as PlayMusicCatRandom, but checks "SoundsActive" instead.
        /// </summary>
        public static void PlaySoundCatRandom(string categoryId)
        {
            if (PlayerPrefs.GetInt("SoundsActive", 1) == 1)
            {
                AudioCategory[] audioCategories = AudioController.Instance.AudioCategories;
                for (int index = 0; index < audioCategories.Length; ++index)
                {
                    AudioCategory audioCategory = audioCategories[index];
                    if (categoryId == audioCategory.Name)
                    {
                        AudioItem[] audioItems = audioCategory.AudioItems;
                        AudioController.Play(audioItems[Random.Range(0, audioItems.Length)].Name);
                    }
                }
            }
        }
    }
}
