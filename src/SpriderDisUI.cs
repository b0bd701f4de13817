/*
 * Keeps this object at its starting local offset from target each frame, but never with a local y
 * below minY.
 */
using UnityEngine;

public class SpriderDisUI : MonoBehaviour {
	
	public Transform target;
	public float minY;
	Vector3 offset;
	Transform myTr_;

	void Awake()
	{
		myTr_ = transform;
		offset = myTr_.localPosition - target.localPosition;
	}

	void Update()
	{
		Vector3 localPos = target.localPosition + offset;
		localPos.y = Mathf.Max(localPos.y, minY);
		myTr_.localPosition = localPos;
	}
}
