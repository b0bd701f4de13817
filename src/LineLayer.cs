/*
 * Applies the inspector-set sorting layer name to the LineRenderer at start, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineLayer : MonoBehaviour
{
    public string sortLayerString = string.Empty;

    void Start()
    {
        GetComponent<LineRenderer>().sortingLayerName = sortLayerString;
    }
}
