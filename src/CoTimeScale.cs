using UnityEngine;

public class CoTimeScale : MonoBehaviour {

	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		// Halves GameSpeed.otherTimeScale while the button is held and restores 1 on release.
		if(GameInput.GetMouseButtonDown(0))
		{
			GameSpeed.otherTimeScale = 0.5f;
		}
		if(GameInput.GetMouseButtonUp(0))
		{
			GameSpeed.otherTimeScale = 1f;
		}
	}
}
