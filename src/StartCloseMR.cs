using UnityEngine;

/// <summary>
/// Hides the mesh renderer at start; the object stays active.
/// </summary>
public class StartCloseMR : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<MeshRenderer>().enabled=false;
	}
	
}
