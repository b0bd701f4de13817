/*
 * Staggers tweens on this object in Awake. With pos set, the TweenPosition delay is random between
 * 0 and its duration. With rot set, the TweenRotation delay is random up to a tenth of its
 * duration.
 */
using UnityEngine;

public class TweenDelay : MonoBehaviour {
	private TweenPosition TP;

	private float dT;
	public bool pos,rot;
		void Awake () {
			// The position tween is fetched even when pos is false, but only pos needs it to
			// exist.
			TP = gameObject.GetComponent<TweenPosition>();
		if(pos)
			{
				dT = TP.duration;
				TP.delay = Random.Range(0f,TP.duration);
			}
			if(rot)
			{
				// For example, a 2-second rotation tween gets a delay of up to 0.2 s.
				dT = Random.Range(0f,gameObject.GetComponent<TweenRotation>().duration/10f);
				gameObject.GetComponent<TweenRotation>().delay = dT;
			}
		}
}
