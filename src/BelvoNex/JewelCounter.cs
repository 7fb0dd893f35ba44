/*
 * Each frame, shows this slot's jewel Renderer only once ViralLeader.jewelCount reaches its index:
 * One needs 1, Two needs 2 and Three needs 3.
 */
using UnityEngine;

namespace BelvoNex
{
  public class JewelCounter : MonoBehaviour
  {
    public enum JewelIndex { One, Two, Three }
    public JewelIndex jewelIndex;
    public Renderer jewel;

    void Start()
    {
      // If no jewel is assigned, the first Renderer on this object or its children is used.
      if (null == jewel)
      {
        jewel = GetComponentInChildren<Renderer>();
      }
    }

    void Update()
    {
      if (JewelIndex.One == jewelIndex && ViralLeader.jewelCount < 1)
      {
        if (jewel.enabled)
        {
          jewel.enabled = false;
        }
        return;
      }
      if (JewelIndex.Two == jewelIndex && ViralLeader.jewelCount < 2)
      {

        if (jewel.enabled)
        {
          jewel.enabled = false;
        }
        return;
      }
      if (JewelIndex.Three == jewelIndex && ViralLeader.jewelCount < 3)
      {
        if (jewel.enabled)
        {
          jewel.enabled = false;
        }
        return;
      }

      // enabled is only written when its value changes.
      if (!jewel.enabled)
      {
        jewel.enabled = true;
      }
    }

  }
}
