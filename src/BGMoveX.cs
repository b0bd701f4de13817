/*
 * Slides the object sideways against the player's input: the horizontal axis in the Windows
 * editor, or the accelerometer on Android. Input is smoothed toward the new value by Lerp, and the
 * object's x is set to minus the smoothed value times speed.
 */
using UnityEngine;

public class BGMoveX : MonoBehaviour {
	private float x;
	public float speed = 30;
	void FixedUpdate () {
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			x = Mathf.Lerp(x,Input.GetAxis("Horizontal"),Time.deltaTime*2f);
			transform.position = new Vector3(-x * speed,transform.position.y,transform.position.z);
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// Tilt is clamped to ±0.8, so at the default speed of 30 the object moves at most 24
			// units from the origin.
			x = Mathf.Lerp(x,Mathf.Clamp(Input.acceleration.x,-0.8f,0.8f),Time.deltaTime*2f);
			transform.position = new Vector3(-x * speed, transform.position.y,transform.position.z);			
		}
	}
}
