/*
 * Shows a paged tutorial the first time each level number is played in a session, then runs a
 * three-second countdown before the leader can be controlled. CheckTutorial decides whether the
 * level has pages and whether they were already shown. Update then shows the tutorial renderers,
 * swaps the page texture when the index changes, and advances pages when the button renderer is
 * pressed. After the last page, or at once when no tutorial applies, LevelStarted runs the
 * countdown on the single persistent instance. The countdown marks the level started and enables
 * control after "Go!".
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Tutorial level data.
    /// </summary>
    [System.Serializable]
    public class TutorialLevel
    {
        /// <summary>
        /// Matched against LevelConstructor's levelNumber; if several entries share a number, the
        /// first one wins.
        /// </summary>
        public int levelNumber;
        /// <summary>
        /// One page per texture, shown in array order.
        /// </summary>
        public Texture2D[] textures;
    }

    /// <summary>
    ///     Shows the level tutorial pages and the start countdown.
    /// </summary>
    public class TutorialController : MonoBehaviour
    {
        public static TutorialController instance;

        /// <summary>
        /// Level numbers whose tutorial has been shown. The list lives in a static field on an
        /// object kept across loads, so each tutorial appears once per run.
        /// </summary>
        public static List<int> levelsStartedIndexes;
        public static int currentLevel;
        public static int currentIndex;
        /// <summary>
        /// The page last written to the material; -1 forces the first page to be applied.
        /// </summary>
        public static int lastCurrentIndex;
        public static TutorialLevel currentTutorialLevel;
        public static bool isEnabledTutorial;

        public ScoreFlash scoreFlash;
        public Renderer backgroundTutorial;
        public Renderer viewTutorial;
        public Renderer buttonTutorial;

        public List<TutorialLevel> tutorialLevels;

        public Camera cam;

        private Vector3 v3;
        private Rect rect;

        /// <summary>
        ///     Keeps a single instance.
        /// </summary>
        private void Awake()
        {
            // Any later copy destroys itself at once, so the first instance, kept across loads,
            // stays the one the static methods use.
            if (null != instance)
            {
                DestroyImmediate(gameObject);
                return;
            }

            instance = this;
            DontDestroyOnLoad(gameObject);
            levelsStartedIndexes = new List<int>();
            isEnabledTutorial = false;
        }

        /// <summary>
        ///     Checks the tutorial.
        /// </summary>
        public static void CheckTutorial()
        {
            currentLevel = LevelConstructor.instance.levelNumber;
            currentTutorialLevel = GetTutorialLevelByNumber(currentLevel);

            // A repeat visit and a level with no pages both skip straight to the countdown.
            if (true == levelsStartedIndexes.Contains(currentLevel) ||
                null == currentTutorialLevel)
            {
                LevelStarted();
                return;
            }

            // The level is recorded as shown immediately, so leaving mid-tutorial does not show it
            // again.
            isEnabledTutorial = true;
            levelsStartedIndexes.Add(currentLevel);
            currentIndex = 0;
            lastCurrentIndex = -1;
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            if (false == isEnabledTutorial)
            {
                if (true == backgroundTutorial.enabled)
                {
                    backgroundTutorial.enabled = false;
                }

                if (true == viewTutorial.enabled)
                {
                    viewTutorial.enabled = false;
                }

                if (true == buttonTutorial.enabled)
                {
                    buttonTutorial.enabled = false;
                }

                return;
            }

            if (false == backgroundTutorial.enabled)
            {
                backgroundTutorial.enabled = true;
            }

            if (false == viewTutorial.enabled)
            {
                viewTutorial.enabled = true;
            }

            if (false == buttonTutorial.enabled)
            {
                buttonTutorial.enabled = true;
            }

            // The texture is set only when the page changes, not every frame; once currentIndex
            // passes the last page, nothing is set.
            if (0 <= currentIndex &&
                currentIndex < currentTutorialLevel.textures.Length &&
                lastCurrentIndex != currentIndex)
            {
                lastCurrentIndex = currentIndex;

                viewTutorial.material.SetTexture("_MainTex", currentTutorialLevel.textures[currentIndex]);
            }

            // Control
            if (Input.touchCount > 0)
            {
                // Unlike the other buttons, a touch counts when it ends, so a page turns on lift;
                // the mouse still uses press-down.
                if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
                {
                    v3 = cam.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
                else
                {
                    return;
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                v3 = cam.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                return;
            }

            // The hit area is centred on the button renderer's position and sized by its lossy
            // scale in world units.
            rect = new Rect(buttonTutorial.transform.position.x - buttonTutorial.transform.lossyScale.x * 0.5f,
                            buttonTutorial.transform.position.y - buttonTutorial.transform.lossyScale.y * 0.5f,
                            buttonTutorial.transform.lossyScale.x,
                            buttonTutorial.transform.lossyScale.y);

            if (rect.Contains(new Vector3(v3.x, v3.y, 0)))
            {
                Action();
            }
        }

        /// <summary>
        ///     Action this instance.
        /// </summary>
        public void Action()
        {
            StartCoroutine(WaitMe(0.23f));
        }

        /// <summary>
        ///     Waits the me.
        /// </summary>
        /// <returns>The me.</returns>
        /// <param name="waitingSeconds">Waiting seconds.</param>
        private System.Collections.IEnumerator WaitMe(float waitingSeconds)
        {
            buttonTutorial.gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver); // Sound manager

            // The page advances only after this delay; another press during it starts a second
            // coroutine and can advance two pages.
            yield return new WaitForSeconds(waitingSeconds);

            currentIndex++;
            // Passing the last page, for example index 3 with three textures, ends the tutorial.
            if (currentIndex >= currentTutorialLevel.textures.Length)
            {
                LevelStarted();
            }
        }

        /// <summary>
        ///     Levels the started.
        /// </summary>
        public static void LevelStarted()
        {
            // If the level is already marked started, this only hands control back and hides the
            // tutorial, without repeating the countdown.
            if (ViralLeader.isLevelStarted)
            {
                ViralLeader.instance.canControlLeader = true;
                ViralLeader.isLevelStarted = true;
                isEnabledTutorial = false;
                return;
            }

            // Stopping all coroutines cancels any pending page-advance waits on this instance
            // before the countdown begins.
            instance.StopAllCoroutines();
            instance.StartCoroutine(LevelStartedPushMessages());
        }

        /// <summary>
        ///     Pushs the messages to flash and wait before start.
        /// </summary>
        private static System.Collections.IEnumerator LevelStartedPushMessages()
        {
            // These run before the first wait, so control is blocked and the tutorial hidden in
            // the same frame LevelStarted is called.
            ViralLeader.instance.canControlLeader = false;
            ViralLeader.isLevelStarted = true;
            isEnabledTutorial = false;

            // Five blank messages are pushed to each flash before the countdown text.
            LevelConstructor.instance.scoreFlash.PushLocal(string.Empty);
            LevelConstructor.instance.scoreFlash.PushLocal(string.Empty);
            LevelConstructor.instance.scoreFlash.PushLocal(string.Empty);
            LevelConstructor.instance.scoreFlash.PushLocal(string.Empty);
            LevelConstructor.instance.scoreFlash.PushLocal(string.Empty);

            instance.scoreFlash.PushLocal(string.Empty);
            instance.scoreFlash.PushLocal(string.Empty);
            instance.scoreFlash.PushLocal(string.Empty);
            instance.scoreFlash.PushLocal(string.Empty);
            instance.scoreFlash.PushLocal(string.Empty);

            instance.scoreFlash.gameObject.SetActive(true);
            instance.scoreFlash.PushLocal("3");
            AudioControllerGame.PlayMusic("Pulse Meter 123");
            yield return new WaitForSeconds(1);

            instance.scoreFlash.gameObject.SetActive(true);
            instance.scoreFlash.PushLocal("2");
            AudioControllerGame.PlayMusic("Pulse Meter 123");
            yield return new WaitForSeconds(1);

            instance.scoreFlash.gameObject.SetActive(true);
            instance.scoreFlash.PushLocal("1");
            AudioControllerGame.PlayMusic("Pulse Meter 123");
            yield return new WaitForSeconds(1);

            instance.scoreFlash.gameObject.SetActive(true);
            instance.scoreFlash.PushLocal("Go!");
            AudioControllerGame.PlayMusic("Pulse Meter GO");
            yield return new WaitForSeconds(0.4f);
            // Control arrives 0.4 s after "Go!", about 3.4 s after the countdown starts; the flash
            // is hidden 2.3 s after that.
            ViralLeader.instance.canControlLeader = true;
            yield return new WaitForSeconds(2.3f);
            instance.scoreFlash.gameObject.SetActive(false);
        }

        /// <summary>
        ///     Gets the tutorial level by number.
        /// </summary>
        /// <returns>The tutorial level by number.</returns>
        /// <param name="levNum">Level number</param>
        public static TutorialLevel GetTutorialLevelByNumber(int levNum)
        {
            // Reads the instance's list, so it needs Awake to have run. It returns the first
            // matching entry, or null when none matches.
            foreach (TutorialLevel tutLev in instance.tutorialLevels)
            {
                if (levNum == tutLev.levelNumber)
                {
                    return tutLev;
                }
            }

            return null;
        }
    }
}
