using UnityEngine;

public class UIShowSelectSprite : MonoBehaviour
{

    private UILabel label_;
    
    // Use this for initialization
	void Awake () {
		label_ = GetComponent<UILabel>();
		
        if (label_ == null)
        {
            enabled = false;

            Debug.Log(gameObject.name + "label_ is null");
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Shows the crystal count only while a LevelManager exists, refreshed every frame.
        if (LevelManager.Instance != null)
        {
            label_.text = Data_RecordLevel.Instance.curGetSpriteNum.ToString();
		}
	}
}
