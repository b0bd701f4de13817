/*
 * On click, shows the sun effect object under the UI root if show is set and hides it otherwise.
 */
using UnityEngine;

public class ShowDisEff : MonoBehaviour {
	private Transform Sun;
	private Transform E1;

	public bool show;
	// Use this for initialization
	void Start () {
		// The leading slash makes Find search from the scene root.
		Sun = transform.Find("/UI Root/Eff Camera/sun");
		E1 = transform.Find("/UI Root/Eff Camera/sun");
	}
	
	public void OnClick () {
		// If the sun object was not found, the click does nothing.
		if(!show && Sun!=null)Sun.gameObject.SetActive(false);
		if(show && Sun!=null)Sun.gameObject.SetActive(true);
	}
}
