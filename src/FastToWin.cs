using UnityEngine;

public class FastToWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D Coll)
	{
		if(Coll.gameObject.tag == "Me")
		{

		}
	}
}
