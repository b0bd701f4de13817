/*
 * Pushes the body straight up until it is 10 units above the player, then holds it still. The
 * upward speed is 12, or 16 when faster is set. The player reference is fetched again through
 * GameUlti.GetMeInLevel whenever it is missing or inactive.
 */
using UnityEngine;

public class CiMove : MonoBehaviour {
	
	private Rigidbody2D thisRig;

	float speed;
	public GameObject meGo;
	public bool faster;
	// Use this for initialization
	void Start () {
		thisRig = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(meGo == null || !meGo.activeSelf)
		{
			meGo = GameUlti.GetMeInLevel();
		}
		// With no player found, the velocity from the previous frame is left as it was.
		if(meGo == null)return;
		if(meGo!=null)
		{
			// For example, with the player at y=5, the body rises until it reaches y=15.
			if(transform.position.y < meGo.transform.position.y+10)
			{
				if(faster)
				thisRig.velocity = new Vector2(0,16);
				else thisRig.velocity = new Vector2(0,12);
			}
			else
			{
				thisRig.velocity = new Vector2(0,0);
			}
		}
	}
}
