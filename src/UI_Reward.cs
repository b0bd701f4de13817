/*
 * Shows one reward's icon and amount. A null reward hides both widgets, and the next non-null
 * reward turns them back on.
 */
using UnityEngine;

public class UI_Reward : MonoBehaviour {
    public UISprite sprite_icon;
    public UILabel  label_num;

    public void UpdateUI(Data_Reward reward){
        if (reward == null)
        {
            Debug.LogError("reward is null");

            sprite_icon.enabled = false;
            label_num.enabled = false;
            return;
        }
        sprite_icon.enabled = true;
        label_num.enabled = true;
        sprite_icon.spriteName = reward.GetIcon();
        label_num.text = reward.num.ToString() ;
    }
}
