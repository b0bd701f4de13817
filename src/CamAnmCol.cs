/*
 * Fires the "camShake01" animator trigger on the assigned camera. Start must have cached the
 * Animator before Shake is called.
 */
using UnityEngine;

public class CamAnmCol : MonoBehaviour {
	public Transform myCamera;
	Animator myCamAnimator;
	// Use this for initialization
	void Start () {
		myCamAnimator = myCamera.GetComponent<Animator>();
	}
	
	public void Shake () {
		myCamAnimator.SetTrigger("camShake01");
	}
}
