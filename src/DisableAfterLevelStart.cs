/*
 * Deactivates its own GameObject once LevelManager reports both finished initialisation and battle
 * start. isSet stops it from hiding the object again if it is re-enabled.
 */
using UnityEngine;

public class DisableAfterLevelStart : MonoBehaviour {
	bool isSet = false;
	// Update is called once per frame
	void Update () {
		
		if(!isSet && LevelManager.Instance!= null && LevelManager.Instance.IsFinishInit && LevelManager.Instance.isStartBattle)
		{
			isSet = true;
			this.gameObject.SetActive(false);
		}
	}
}
