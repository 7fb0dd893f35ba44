using UnityEngine;

/// <summary>
///     Shared material.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class SharedMaterial : MonoBehaviour
{
    public Material[] materialsShare;

    /// <summary>
    ///     Applies the shared materials.
    /// </summary>
    private void Awake()
    {
        SetSharedMaterials();
    }

    /// <summary>
    ///     Sets the shared materials.
    /// </summary>
    private void SetSharedMaterials()
    {
        // sharedMaterials returns an array, so it is edited and then assigned back.
        Material[] materials = GetComponent<Renderer>().sharedMaterials;
        // Only the first materialsShare.Length slots are replaced; any later slots keep their
        // material.
        for (int i = 0; i < materialsShare.Length; i++)
        {
            materials[i] = materialsShare[i];
        }
        GetComponent<Renderer>().sharedMaterials = materials;
    }
}
