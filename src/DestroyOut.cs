using UnityEngine;

public class DestroyOut : MonoBehaviour {
	Transform camTr;
	// Use this for initialization
	void Start () {
		camTr = GameCam.Instance.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(camTr!=null){
			// Removed once more than 1 unit below the camera's position.
			if(transform.position.y<camTr.position.y-1)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
