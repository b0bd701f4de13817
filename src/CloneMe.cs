/*
 * When an object tagged "Me" hits this pickup, it spawns num copies of the Me prefab at the
 * pickup's position and then destroys the pickup.
 */
using UnityEngine;

public class CloneMe : MonoBehaviour {
	public GameObject hitEffect;
	public Me me;
	private Me ClonedMe;
	public int num = 1;
	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Me")
		{
			Clone();
			Destroy(gameObject);
		}
	}
	
	void Clone()
	{
		// A num of zero or less spawns nothing, but the pickup is still destroyed.
		for(int i= 0;i<num;i++)
		{
			// Only the last copy spawned stays referenced in ClonedMe.
			ClonedMe = 
				Instantiate(me, transform.position, Quaternion.identity);
		}
	}
}
