using UnityEngine;

public class UI_TotalMoney : MonoBehaviour {
    public UILabel label;

    [Tooltip("0代表金币")]
    public int moneyType;

    // Use this for initialization
    void Start () {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
	}
	
	// Update is called once per frame
	void Update () {

        // Only moneyType 0 (gold) is shown. Other values leave the label unchanged.
        if (label != null && moneyType == 0)
        {

            label.text = PlayerSystem.Instance.moneySys.Gold.ToString();
		}

    }

    float lastSetTime;
}
