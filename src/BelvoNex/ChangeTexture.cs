/*
 * On Start, sets this Renderer's own material instance's main texture to a random entry of
 * myTextures.
 */
using UnityEngine;

namespace BelvoNex
{
    public class ChangeTexture : MonoBehaviour
    {
        public Texture2D[] myTextures;

        private void Start()
        {
            GetComponent<Renderer>().material.mainTexture = myTextures[Random.Range(0, myTextures.Length)];
        }
    }
}
