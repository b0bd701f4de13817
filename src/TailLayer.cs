/*
 * Sets the TrailRenderer's sorting layer from sortLayerString and its sorting order from ID at
 * start.
 */
using UnityEngine;

public class TailLayer : MonoBehaviour {
	public int ID;
	public string sortLayerString = string.Empty;
	void Start()
	{
		GetComponent<TrailRenderer>().sortingLayerName = sortLayerString;
		GetComponent<TrailRenderer>().sortingOrder = ID;
	}
}
