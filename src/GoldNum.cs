using UnityEngine;

/// <summary>
/// The "+n" that pops up where gold was won; Init adds the gold to the level's record.
/// </summary>
public class GoldNum : MonoBehaviour
{
    public UILabel label;

    void Init(int num)
    {
        GameUlti.TrySetLabel(this, label, "+" + num);
        Data_RecordLevel.Instance.curGetGoldNum += num;
    }
}
