/*
 * On Awake, gives this object's Renderer a shared material picked at random from sharedMaterials.
 */
using UnityEngine;

namespace BelvoNex
{
    public class ChangeSharedMaterial : MonoBehaviour
    {
        public Material[] sharedMaterials;

        private void Awake()
        {
            GetComponent<Renderer>().sharedMaterial = sharedMaterials[Random.Range(0, sharedMaterials.Length)];
        }
    }
}
