/*
 * Destroys every GameObject whose collider enters this trigger.
 */
using UnityEngine;

public class DestroyOther : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll)
	{
		Destroy(coll.gameObject);
	}
}
