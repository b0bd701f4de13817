using UnityEngine;

public class Choujiang : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		{
			// Each physics step the body stays inside, it is pushed left by a whole force from -10
			// to -6 and up by 1. The int range excludes its upper bound. The body needs a
			// Rigidbody2D.
			coll.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10,-5),1));
		}
	}
}
