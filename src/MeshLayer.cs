/*
 * Puts the attached MeshRenderer on the fixed "MeTails" sorting layer with sorting order 1 at
 * start.
 */
using UnityEngine;

public class MeshLayer : MonoBehaviour {
	public int ID;
	public string sortLayerString = string.Empty;
	void Start()
	{
		GetComponent<MeshRenderer>().sortingLayerName = "MeTails";
		GetComponent<MeshRenderer>().sortingOrder = 1;
	}
}
