/*
 * Fires the "eat01" Animator trigger on the assigned SRH object when the player collides with this
 * one.
 */
using UnityEngine;

public class SRH_ST : MonoBehaviour {
	public Transform SRH;
	Animator SRHAnmtor;
	// Use this for initialization
	void Start () 
	{
		SRHAnmtor = SRH.GetComponent<Animator> ();
	}
	
	void OnCollisionEnter2D (Collision2D coll) 
	{
		if(coll.gameObject.tag == "Me")
		{
			SRHAnmtor.SetTrigger("eat01");
		}
	}
}
