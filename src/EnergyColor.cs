using UnityEngine;
public class EnergyColor : MonoBehaviour {
	private UISlider US;
	
	public Color[] C;
	public float pre;
	// Use this for initialization
	void Start () {
		US = gameObject.GetComponent<UISlider>();
	}


	// Update is called once per frame
	void Update () {
		// Uses C[0] at or below pre, otherwise C[1], so C needs two entries.
		if(US.value<=pre){US.foregroundWidget.color = C[0];
		}else{US.foregroundWidget.color = C[1];}
	}
}
