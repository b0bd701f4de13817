/*
 * Hides this object one frame after start unless the EnergyUITeach trigger has already stored a
 * nonzero flag under its key.
 */
using UnityEngine;
using System.Collections;

public class EnergyUIShow : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start ()
	{
	    yield return null;
		const string KEY = EnergyUITeach.KEY;
		if(!PlayerPrefs.HasKey(KEY)){
			gameObject.SetActive(false);
		}else if(PlayerPrefs.GetInt(KEY).Equals(0)){
			gameObject.SetActive(false);
		}
	}
}
