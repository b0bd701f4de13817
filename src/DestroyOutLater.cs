using UnityEngine;

public class DestroyOutLater : MonoBehaviour {
	Transform camTr;
	// Use this for initialization
	void Start () {
		camTr = GameCam.Instance.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(camTr!=null){
			// Same as DestroyOut, but with a 50-unit margin so objects live longer below the view.
			if(transform.position.y<camTr.position.y-50)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
