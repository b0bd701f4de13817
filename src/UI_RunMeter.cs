/*
 * Writes the level's run distance, truncated to whole meters, to the attached UILabel every frame
 * once Start has found it.
 */
using UnityEngine;

public class UI_RunMeter : MonoBehaviour {
    private UILabel lable_;
    void Start()
    {
		lable_ = GetComponent<UILabel>();
    }

    void Update()
    {
        Data_RecordLevel data = Data_RecordLevel.Instance;
        if (data != null && lable_ != null)
        {
            lable_.text = ((int)data.runMeter).ToString();
        }
    }
}
