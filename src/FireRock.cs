/*
 * Rock that counts collisions with the player and plays its animation and touch effect on each
 * one. It destroys itself when the count reaches the hit number taken from PlayerSystem at start.
 */
using UnityEngine;

public class FireRock : MonoBehaviour
{
	public int hitNum;
	private int nowNum;
	public GameObject TouchEff;
	public GameObject BreakEff;
	// Use this for initialization
	void Start ()
	{
		hitNum = PlayerSystem.Instance.GetHitRockNum();
		
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        if (coll.gameObject.tag == "Me")
        {
            nowNum++;
            if (TouchEff)
            {
                Instantiate(TouchEff, transform.position, Quaternion.identity);
            }
            else
            {
                Debug.LogError(gameObject.name + " has no toucheff");
            }
            gameObject.GetComponent<Animation>().Play();
        }
		// This is an equality check, so a hitNum of 0 or less never destroys the rock.
		if (nowNum == hitNum)
		{
			Destroy(gameObject);	
		}
	}
}
