/*
 * Public methods turn the Collider of each ViralLeader follower on or off. Both first run
 * CheckIfNull and return early if the leader, its follower list, this transform's parent or that
 * parent's Rigidbody is missing.
 */
using UnityEngine;

namespace BelvoNex
{
  public class FollowerAnimationEvents : MonoBehaviour
  {

    public void EnableViralLeaderCollider()
    {

      if (CheckIfNull())
        return;


      foreach (Transform trans in ViralLeader.instance.followers)
      {
        // The loop stops at the first follower that is null or has no Rigidbody, so followers
        // listed after it are left unchanged.
        if (null == trans || null == trans.GetComponent<Rigidbody>())
        {

          break;
        }
        // ...and enable their Collider component.
        trans.GetComponent<Collider>().enabled = true;
      }

    }

    public void DisableViralLeaderCollider()
    {

      if (CheckIfNull())
        return;



      foreach (Transform trans in ViralLeader.instance.followers)
      {
        if (null == trans || null == trans.GetComponent<Rigidbody>())
        {

          break;
        }
        // ...and disable their Collider component.
        trans.GetComponent<Collider>().enabled = false;
      }

    }




    bool CheckIfNull()
    {

      if (null == ViralLeader.instance || ViralLeader.instance.followers == null)
      {
        return true;
      }




      if (null == transform || null == transform.parent || null == transform.parent.GetComponent<Rigidbody>())
      {

        return true;
      }
      return false;


    }

  }

}
