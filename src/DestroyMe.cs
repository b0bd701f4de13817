using UnityEngine;

public class DestroyMe : MonoBehaviour {
	public float time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The delayed destroy is re-issued every frame while enabled. The earliest call wins, so
		// the object goes about `time` seconds after its first enabled frame.
		if(enabled)
		Destroy(this.gameObject,time);
	}
}
