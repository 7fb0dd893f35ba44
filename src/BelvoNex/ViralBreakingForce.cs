/*
 * Drives a dancer object beside an obstacle and breaks followers that hit the obstacle. Start
 * launches an endless coroutine that crossfades the dancer between two idle clips at random
 * intervals. A collision with a Follower-tagged object sends a BreakBond message carrying Force,
 * then plays an angry clip before returning to idle. Without a dancer assigned, neither behaviour
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Handles the breaking force.
    /// </summary>
    public class ViralBreakingForce : MonoBehaviour
    {
        [System.NonSerialized]
        public Transform me;

        public GameObject dancer;
        public string animationName = "CubeDancerUpDownAnim_0";
        public float Force = 50;

        /// <summary>
        ///     Start this instance.
        /// </summary>
        private void Start()
        {
            if (null == dancer)
            {
                return;
            }
            StartCoroutine(DoRandomAnim(dancer));
        }

        /// <summary>
        ///     OnCollisionEnter
        /// </summary>
        private void OnCollisionEnter(Collision obj)
        {
            if (null == dancer)
            {
                return;
            }

            if (obj.collider.transform.tag == "Follower")
            {
                // Force travels as the argument of the BreakBond message sent to the follower.
                obj.transform.SendMessage("BreakBond", Force);

                dancer.GetComponent<Animation>().CrossFade("dancer_angry", 0.2f);
                // CompleteOthers makes idle start only after the angry clip finishes.
                dancer.GetComponent<Animation>().PlayQueued("dancer_idle", QueueMode.CompleteOthers);
            }
        }

        /// <summary>
        ///     Dos the random animation.
        /// </summary>
        /// <returns>The random animation.</returns>
        /// <param name="AnimObj">Animation object.</param>
        private System.Collections.IEnumerator DoRandomAnim(GameObject AnimObj)
        {
            while (true)
            {
                List<string> anims = new List<string>();
                anims.Add("dancer_idle");
                anims.Add("dancer_idle_2");

                int length = anims.Count - 1;
                // Rounding Random.value times 1 gives index 0 below 0.5 and 1 above it, so each
                // idle clip is picked about half the time.
                int index = (int)Mathf.Round(length * Random.value);
                string curAnim = anims[index];

                // Each crossfade follows a wait of 0 to 6 seconds, so dancers fall out of step.
                float randomWait = Random.Range(0.0f, 6.0f);
                yield return new WaitForSeconds(randomWait);

                AnimObj.GetComponent<Animation>().CrossFade(curAnim);
            }
        }
    }
}
