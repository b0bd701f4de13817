/*
 * Starts the sprite black, then recolours it when an object tagged "Me" collides with it: Green if
 * that object's inShell is set, otherwise Red.
 */
using UnityEngine;

public class CawChangeMap : MonoBehaviour {
	public SpriteRenderer CawSprite;
	public Color Red;
	public Color Green;
	// Use this for initialization
	void Start () {
		CawSprite = gameObject.GetComponent<SpriteRenderer>();
		CawSprite.color = Color.black;
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Me")
		{
			// Any object tagged "Me" must carry a Me component.
			if(!coll.gameObject.GetComponent<Me>().inShell)
			{
				CawSprite.color = Red;
			}
			else
			{
				CawSprite.color = Green;
			}
		}
	}
}
