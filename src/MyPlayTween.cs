/*
 * Restarts the assigned tween from its beginning every time this object is enabled, and does
 * nothing when no tween is set.
 */
using UnityEngine;

public class MyPlayTween : MonoBehaviour {
    public UITweener tween;
	void OnEnable () {
        if (tween == null) { return; }
        tween.Play (true);
        tween.ResetToBeginning ();
    }
	}
