/*
 * Gives the attached TweenColor a random delay between 0 and its duration, so copies of the object
 * start out of step.
 */
using UnityEngine;

public class ColorDelay : MonoBehaviour {
	private TweenScale TS;
	private float dT;
	// Use this for initialization
	void Start () {
		dT = Random.Range(0f,gameObject.GetComponent<TweenColor>().duration);
		gameObject.GetComponent<TweenColor>().delay = dT;
	}
}
