/*
 * While the "Me"-tagged object found at Awake is inside this trigger, shows a line from this
 * object to it and updates both ends every frame.
 */
using UnityEngine;

public class ShowLines : MonoBehaviour {
    GameObject me;
	LineRenderer LR;
	void Awake () {
		me = GameObject.FindGameObjectWithTag("Me");
		LR = GetComponent<LineRenderer> ();
	}
	
	void Start () {
		LR.enabled = false;
	}
	void Update () {
		if (LR.enabled && me!=null) 
		{
			LR.SetPosition (0, this.gameObject.transform.position);
			LR.SetPosition (1, me.transform.position);
		}
		
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag =="Me")
		{
			Debug.Log("inininini");
			LR.enabled=true;
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag=="Me")
		{
			LR.enabled=false;
		}
	}
}
