/*
 * Sets the particle renderer's sorting layer from the inspector string at start, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleLayer : MonoBehaviour
{
    public string sortLayerString = string.Empty;
    void Start()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortLayerString;
    }
}
