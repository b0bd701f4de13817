/*
 * Hides the GameObject this component sits on when Close is called.
 */
using UnityEngine;

public class LiBaoButton : MonoBehaviour {

    void Start()
    {
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
	void Update () {
	
	}
}
