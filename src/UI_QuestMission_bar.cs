/*
 * Progress bar for one quest row. UpdateUI sets the slider to cur/max and the label to "cur/max"
 * at once. When the level is complete and notNew is set, Update then animates both from lastcur up
 * to cur over one second.
 */
using UnityEngine;

public class UI_QuestMission_bar : MonoBehaviour {

    public UISlider slider;
    public UILabel label_tip;

    private int lastcur_;
    private int cur_;
    private int max_;

    private bool notnew_;

    void Reset(){
        slider = GetComponentInChildren<UISlider>();
        label_tip = GetComponentInChildren<UILabel>();
    }

    //////多流一个 是否刷新新任务
    public void UpdateUI(int cur, int max, int lastcur = 0,bool notNew = false)
    {
        //---------update sliderw
        float v = 0;
        // A zero goal leaves the slider empty instead of dividing by zero.
        if (max != 0)
        {
            v = (float)cur / max;
        }

        if (slider != null)
        {
            slider.value = v;
        }

        //------update label tip
         if (label_tip != null)
        {
            label_tip.text = cur + "/" + max;
        }
		if(LevelManager.Instance!=null && LevelManager.Instance.gameState == (int)LevelManager.State.LevelComplete && notNew){
            showValue_ = lastcur;
			lastcur_ = lastcur;
			cur_     = cur           ;
			max_     = max           ;
	    }
        notnew_ = notNew;
        startTime_ = Time.time;
    }
    // -------update func

    float showValue_;
    float startTime_;
    void Update()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == (int)LevelManager.State.LevelComplete && notnew_)
        {
            // Lerp clamps t to 0..1, so counting ends one second after UpdateUI. Counting from 20
            // to 50, half a second gives 35, shown as "35/max".
            showValue_ = Mathf.Lerp(lastcur_, cur_, Time.time - startTime_);
            if (label_tip != null)
            {
                label_tip.text = showValue_.ToString("F0") + "/" + max_;
            }
            if (slider != null)
            {
                if (max_ != 0)
                {
                    slider.value = showValue_ / max_;
                }
                else {
                    slider.value = 0;
                }
            }
        }

    }
}
