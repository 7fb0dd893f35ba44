/*
 * After a won level, walks the player along a looping route. Each frame it points the NavMesh
 * agent at the current target and keeps the walk animation playing. Once ViralLeader comes within
 * accuracy of the target, it advances to the next one. StopNavMeshAgent halts the agent and
 * rewinds the route to the first target.
 */
using UnityEngine;
using UnityEngine.AI;

namespace BelvoNex
{
    /// <summary>
    ///     Moves the navigation mesh agent from target to target.
    /// </summary>
    public class NavMeshAgentTarget : MonoBehaviour
    {
        public static NavMeshAgentTarget instance;

        public NavMeshAgent navMeshAgent;
        public Transform[] targets;
        public float accuracy = 0.25f;

        private int _index;

        /// <summary>
        ///     Sets the static instance.
        /// </summary>
        private void Awake()
        {
            instance = this;

            // The route always starts from the first entry of targets.
            _index = 0;
        }

        /// <summary>
        ///     Sets the navigation navigation mesh agent target.
        /// </summary>
        public void SetNavMeshAgentTarget()
        {
            // Skipped when the agent is not placed on a NavMesh, because Unity does not accept a
            // destination for such an agent.
            if (true == navMeshAgent.isOnNavMesh)
            {
                navMeshAgent.destination = targets[_index].position;
            }
        }

        /// <summary>
        ///     Stops the navigation mesh agent.
        /// </summary>
        public void StopNavMeshAgent()
        {
            // Rewinding first means the next walk restarts at the first target, even if the agent
            // cannot be stopped.
            _index = 0;
            if (true == navMeshAgent.isOnNavMesh)
            {
                navMeshAgent.Stop();
            }
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            if (false == ViralLeader.isLevelFinished)
            {
                return;
            }

            if (false == ViralLeader.isPlayerWin)
            {
                return;
            }

            SetNavMeshAgentTarget();

            if (false == ViralLeader.instance.userObject.GetComponent<Animation>()["user_walk"].enabled)
            {
                ViralLeader.instance.userObject.GetComponent<Animation>().CrossFade("user_walk", 0.2f);
            }

            // Distance is measured from ViralLeader's transform, not from the agent. With three
            // targets, reaching index 2 wraps the index to 0, so the route loops.
            if (Vector3.Distance(targets[_index].position, ViralLeader.instance.transform.position) <= accuracy)
            {
                _index++;
                if (_index >= targets.Length)
                {
                    _index = 0;
                }
            }
        }
    }
}
