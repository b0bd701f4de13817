using UnityEngine;

public class CamRot : MonoBehaviour {

	public int speed;
	float rot;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Tilt target is clamped to ±10 degrees; lerp factor deltaTime*5 eases toward it each
		// frame.
		rot = Mathf.Lerp (rot, Mathf.Clamp (Input.acceleration.x * speed, -10, 10), Time.deltaTime * 5);

		transform.rotation = Quaternion.Euler (0, -rot, 0);
	
	}
}
