/*
 * Kill trigger: when the player enters, it records effect index i on Me and applies -100 HP
 * through AddHP.
 */
using UnityEngine;

public class MeDead02 : MonoBehaviour {
    public int i=0;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Me")
		{
            Me.DeadEffectIndex = i;
            GameUlti.GetMeInLevel().GetComponent<Me>().AddHP(-100, 14);
		}
	}
}
