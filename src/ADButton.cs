using UnityEngine;

public class ADButton : MonoBehaviour {

    public string ButtonID;



    // Use this for initialization
    void Start () {
	
	}
    public void ClickButton()
    {
        // Forwards ButtonID to the first AD object found in the scene.
        GameObject.FindObjectOfType<AD>().Pay(ButtonID);
    }
    public void OnClick()
    {
        GameObject.FindObjectOfType<AD>().Pay(ButtonID);

    }
    // Update is called once per frame
    void Update () {
	
	}
}
