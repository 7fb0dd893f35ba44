/*
 * Singleton that shows exactly one of four follower indicator objects, chosen from the flags on
 * LevelConstructor.instance. Awake stores the instance, so calls made through
 * FollowerTypeTask.instance only reach this object after it has awoken.
 */
using UnityEngine;
namespace BelvoNex
{
    public class FollowerTypeTask : MonoBehaviour
    {
        public static FollowerTypeTask instance;

        public GameObject anyFollower;
        public GameObject redFollower;
        public GameObject greenFollower;
        public GameObject blueFollower;

        void Awake()
        {
            instance = this;
        }

        public void UpdateFollowerTypeTask()
        {
            // If any of the four objects is unassigned, nothing is changed.
            if (null == anyFollower || null == redFollower || null == greenFollower || null == blueFollower)
                return;

            // Flags are tested in the order any, red, green, blue, so the first true one wins. For
            // example, if red and blue are both set, only redFollower is shown.
            if (LevelConstructor.instance.anyFollower)
            {
                anyFollower.SetActive(true);
                redFollower.SetActive(false);
                greenFollower.SetActive(false);
                blueFollower.SetActive(false);
            }
            else if (LevelConstructor.instance.redFollower)
            {
                anyFollower.SetActive(false);
                redFollower.SetActive(true);
                greenFollower.SetActive(false);
                blueFollower.SetActive(false);
            }
            else if (LevelConstructor.instance.greenFollower)
            {
                anyFollower.SetActive(false);
                redFollower.SetActive(false);
                greenFollower.SetActive(true);
                blueFollower.SetActive(false);
            }
            else if (LevelConstructor.instance.blueFollower)
            {
                anyFollower.SetActive(false);
                redFollower.SetActive(false);
                greenFollower.SetActive(false);
                blueFollower.SetActive(true);
            }
            else
            {
                // With no flag set, the any indicator is shown as the default.
                anyFollower.SetActive(true);
                redFollower.SetActive(false);
                greenFollower.SetActive(false);
                blueFollower.SetActive(false);
            }
        }


    }
}
