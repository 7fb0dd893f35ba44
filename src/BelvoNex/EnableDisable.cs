/*
 * Checks every frame and destroys this GameObject immediately once ViralLeader.isLevelFinished is
 * true.
 */
using UnityEngine;
namespace BelvoNex
{
  public class EnableDisable : MonoBehaviour
  {
        private void Update()
        {
            if (ViralLeader.isLevelFinished)
            {
                DestroyImmediate(gameObject);
            }
        }

    }
}
