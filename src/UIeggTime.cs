/*
 * Each frame, shows TiliManager's remaining recovery time as whole minutes and two-digit seconds,
 * creating the manager first if it is missing. For example, 125 seconds shows "2" and "05".
 */
using UnityEngine;

public class UIeggTime : MonoBehaviour
{
    public UILabel label_fen;
    public UILabel label_miao;



    // Update is called once per frame
    void Update()
    {
        if (TiliManager.Instance == null)
        {
            TiliManager.CreateInstance();
        }
        if (label_fen != null)//分钟的值
        {
            label_fen.text = (TiliManager.Instance.recoveryRemainTime / 60).ToString();


        }
        if (this.label_miao)//秒的值
        {
            // The "D2" format pads the seconds to two digits, so 7 becomes "07".
            label_miao.text = (TiliManager.Instance.recoveryRemainTime % 60).ToString("D2");

        }
    }
}
