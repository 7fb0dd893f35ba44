using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Creates followers from its prefab.
    /// </summary>
    public class ViralSpawner : MonoBehaviour
    {
        public static ViralSpawner instance;

        public GameObject followerPrefab;

        /// <summary>
        ///     Sets the static instance.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        ///     A new follower: bonded at once at the end of the chain, or free beside the spawner.
        /// </summary>
        /// <param name="isBonded">If set to <c>true</c> the follower joins the chain.</param>
        public void CreateFollower(bool isBonded)
        {
            GameObject follower = Instantiate(followerPrefab) as GameObject;

            if (false == isBonded)
            {
                follower.transform.position = transform.position + transform.rotation * Vector3.right * ViralLeader.followDistance;
                return;
            }

            ViralLeader.instance.Bond(follower.transform);
        }
    }
}
