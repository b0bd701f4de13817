using UnityEngine;

public class TweenDelay : MonoBehaviour {
	private TweenPosition TS;

	private float dT;
	public bool pos,rot;
		/// <summary>
		/// Set in Awake so the delays apply before the tweens start. The position delay goes up to
		/// a full duration, the rotation delay up to a tenth.
		/// </summary>
		void Awake () {
			TS = gameObject.GetComponent<TweenPosition>();
		if(pos)
			{
				dT = TS.duration;
				TS.delay = Random.Range(0f,TS.duration);
			}
			if(rot)
			{
				dT = Random.Range(0f,gameObject.GetComponent<TweenRotation>().duration/10f);
				gameObject.GetComponent<TweenRotation>().delay = dT;
			}
		}
}
