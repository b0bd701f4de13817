using UnityEngine;

/// <summary>
/// Achievement row whose id is set by the panel. RefreshUI has an empty body.
/// </summary>
public class UI_Quest_chengjiu : MonoBehaviour {

    public string id;

	// Use this for initialization
	void Start () {
	
	}
	
	
	public void RefreshUI(){
		
	}
}
