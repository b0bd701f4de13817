using UnityEngine;

/// <summary>
/// Achievement row whose id is set by the panel. RefreshUI shows the achievement on the row's
/// label.
/// </summary>
public class UI_Quest_chengjiu : MonoBehaviour {

    public string id;

	// Use this for initialization
	void Start () {
	
	}
	
	
	public void RefreshUI(){
		Data_chengjiu data = Data_Util.GetChengjiu(id);
		GameUlti.TrySetLabel(this, GetComponent<UI_Quest_Mission>().label_missiontip, data.name + ":" + data.des);
	}
}
