using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Holds the level's number, its follower task and its score flash, and begins the level.
    /// </summary>
    public class LevelConstructor : MonoBehaviour
    {
        public static LevelConstructor instance;

        public int levelNumber = 1;

        /// <summary>
        /// The follower task; FollowerTypeTask shows the first flag set.
        /// </summary>
        public bool anyFollower;
        public bool redFollower;
        public bool greenFollower;
        public bool blueFollower;

        public ScoreFlash scoreFlash;

        /// <summary>
        ///     Sets the static instance.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        ///     Shows the task, then the level's tutorial or the countdown.
        /// </summary>
        private void Start()
        {
            FollowerTypeTask.instance.UpdateFollowerTypeTask();
            TutorialController.CheckTutorial();
        }
    }
}
