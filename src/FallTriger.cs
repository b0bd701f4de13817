/*
 * Slows anything entering the trigger by setting a slow downward velocity and drag 1. Every
 * entering collider needs a Rigidbody2D.
 */
using UnityEngine;

public class FallTriger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log("dasf");
		other.GetComponent<Rigidbody2D>().velocity = new Vector2(0,-0.2f);
		other.GetComponent<Rigidbody2D>().drag = 1f;
		
	}

}
