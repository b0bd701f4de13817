using UnityEngine;

public class SenRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Tilt times 20, clamped to ±3 degrees around Y and eased at rate 10. A tilt of 0.1 gives
		// 2 degrees.
		transform.localRotation = Quaternion.Lerp(transform.localRotation,Quaternion.Euler(0,Mathf.Clamp(Input.acceleration.x*20,-3,3),0),Time.deltaTime*10);
	}
}
