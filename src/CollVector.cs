using UnityEngine;

public class CollVector : MonoBehaviour {
	private EdgeCollider2D ECP;
	public Transform Cpos;
	// Use this for initialization
	void Start () {
		// Caches the EdgeCollider2D on this object.
		ECP = gameObject.GetComponent<EdgeCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
