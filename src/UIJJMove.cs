/*
 * While the chapter menu is active, places the object at a world y that follows the drag plane;
 * otherwise it parks the object at local y -693. It also hides the sun effect whenever the local y
 * is above 200.
 */
using UnityEngine;

public class UIJJMove : MonoBehaviour {
	public Transform GragPlane;
	public Transform SunEff;
	public float Y;

	public GameObject capterMenu;
	void Update () {
		if(capterMenu.activeSelf)
		{
			// For example, a plane at y=1000 with Y=200 puts the object at world y 2.
			transform.position = new Vector3(0,(GragPlane.localPosition.y - Y)/400 ,0);
		}
		else{transform.localPosition = new Vector3(0,-693,0);}
		if(SunEff!=null)
		{
			if(transform.localPosition.y > 200){
				SunEff.gameObject.SetActive(false);}
			else{
				SunEff.gameObject.SetActive(true);}
		}
		else Debug.LogWarning("sun eff is null:"+gameObject.name);
	}
}
