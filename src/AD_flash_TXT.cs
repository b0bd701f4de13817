using UnityEngine;

public class AD_flash_TXT : MonoBehaviour {

    public UILabel ui_lable;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The label is reassigned every frame, so it always follows AD.flash_txtString.
        ui_lable.text = AD.flash_txtString;
	}
}
