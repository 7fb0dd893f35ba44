using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     A follower: free until the leader touches it, then a link of the leader's chain.
    /// </summary>
    public class ViralFollower : MonoBehaviour
    {
        public float breakForce = 50;

        /// <summary>
        ///     Sent by ViralBreakingForce. A force that reaches breakForce takes this follower out of
        ///     the chain; the followers after it close up.
        /// </summary>
        /// <param name="force">Force of the hit.</param>
        public void BreakBond(float force)
        {
            if (force < breakForce)
            {
                return;
            }

            ViralLeader.instance.followers.Remove(transform);
        }
    }
}
