/*
 * Tutorial trigger: when a "Me"-tagged collider enters, it stores flag 1, sets energy to 100 and
 * shows the energy UI; once the flag is 1, it hides itself at start.
 */
using UnityEngine;

public class EnergyUITeach : MonoBehaviour
{
	public const string KEY = "EnergyUITeach";
	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.HasKey(KEY)){
			if(PlayerPrefs.GetInt(KEY).Equals(1)){
				gameObject.SetActive(false);
			}
		}	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag.Equals("Me")){
			PlayerPrefs.SetInt(KEY, 1);
			GameCenter.instance.nowEnegry = 100f;
            if (UIEnegry.Instance)
            {
                UIEnegry.Instance.gameObject.SetActive(true);
            }
		}
	}
}
