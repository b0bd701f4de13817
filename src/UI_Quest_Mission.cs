/*
 * One mission row. RefreshUI draws a Data_QuestMission's icon, localized text, reward and progress
 * bar, and keeps the mission as data_. index ties the row to endlessMissionDatas, which RefreshUI2
 * reads again after enabling and after a reset. ResetMission asks to spend 2 Dim, then pays out a
 * finished mission's reward, has the manager replace the mission at index and redraws the row.
 */
using UnityEngine;

public class UI_Quest_Mission : MonoBehaviour {
    public Data_QuestMission data_ { get; private set; }

    public UISprite  collectIcon;
    public UILabel  label_missiontip;
    public UI_QuestMission_bar bar;
    public GameObject  go_FinishMark;

    public GameObject go_changeMission;

    public int index;

    public UI_Reward normalReward;
    public UI_Reward finishReward;

    void Start()
    {
        // The Animation and TweenPosition are switched off so that the animation only plays when
        // ResetMission turns it on. At game end the finishM2 clip is used.
        var anim = GetComponent<Animation>();

        if (anim != null)
        {
            anim.enabled = false;  // 不知道Animation是不是有Awake的方法

            if (SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.gameEnd)
            {
                anim.clip = anim["finishM2"].clip;
            }
        }
        var tween = GetComponent<TweenPosition>();
        if (null != tween)
        {
            tween.enabled = false;
        }
    }

    /// <summary>
    /// RefreshUI2's enabled check skips rows whose mission component was switched off after this
    /// call was scheduled, as achievement rows are right after being built.
    /// </summary>
    void OnEnable()
    {
        //---------动画之后再
        Invoke("RefreshUI2", 0.2f);
    }

    public void RefreshUI(Data_QuestMission data)
    {
        if (data == null)
        {
            Debug.LogError("data is null");
        }
		// The change-mission control shows only when the panel is used at an endless or outlast
		// start.
		GameUlti.TrySetGameObjectActive(this,go_changeMission,
            (SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.endlessStart
            || SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.outlastStart));
        data_ = data;
        //setup  sprite icon
        GameUlti.TrySetSprite(this, collectIcon, data.iconStr)  ;
        // setup label missiontip
        GameUlti.TrySetLabel(this, label_missiontip, Localization.Get(data.Des));

        //setup reward
        bool isFinish = data.CanFinish();

        // The finish state picks which reward is visible: the finish version when CanFinish is
        // true, the normal one otherwise. Both get the same reward data.
        GameUlti.TrySetGameObjectActive(this, go_FinishMark, isFinish);

        normalReward.UpdateUI(data.reward);
        finishReward.UpdateUI(data.reward);

        if (normalReward != null)
        {
            normalReward.gameObject.SetActive(!isFinish);
        }
        if (finishReward != null)
        {
            finishReward.gameObject.SetActive(isFinish);
        }

        if (bar == null)
        {
            Debug.LogError(".bar is null");
        }

        // Each mission type supplies the current, goal and last values to the bar. notNew is
        // always true here, so at level completion the bar counts up from the last value.
        if (data is Data_QuestMission_CollectGold)
        {
            Data_QuestMission_CollectGold cg  = data as Data_QuestMission_CollectGold;
            if (bar != null)
            {
                bar.UpdateUI( cg.GetCur(), cg.GetNum(), cg.LastCur(), true);
            }
        }
        else if (data is Data_QuestMission_RunMeter){

            Data_QuestMission_RunMeter rm = data as Data_QuestMission_RunMeter;
            if (bar != null)
            {
                bar.UpdateUI(rm.GetCur(), rm.GetNum(), rm.lastCur(), true);
            }
        }

        else if (data is Data_QuestMission_BreakNits)
        {

            Data_QuestMission_BreakNits bk = data as Data_QuestMission_BreakNits;
            if (bar != null)
            {
                bar.UpdateUI(bk.GetCur(), bk.GetNum(), bk.LastCur(), true);
            }
        }

        else if (data is Data_QuestMission_CollectSprite)
        {

            Data_QuestMission_CollectSprite cs = data as Data_QuestMission_CollectSprite;
            if (bar != null)
            {
                bar.UpdateUI(cs.GetCur(), cs.GetNum(), cs.LastCur(), true);
            }
        }

        //------------------------------------
        else if (data is Data_QuestMission_NoHarm)
        {

            Data_QuestMission_NoHarm ch = data as Data_QuestMission_NoHarm;
            if (bar != null)
            {
                // No-harm missions show the best no-harm run meters, truncated to int, against the
                // goal, and count up from 0.
                int maxNohaem = (int)ch.GetMaxNoHarmRunmeter();
                int intNum   = ch.GetNum();
                bar.UpdateUI(maxNohaem, intNum, 0, true);
            }
        }

        else if (data is Data_QuestMission_RideBugNum)
        {

            Data_QuestMission_RideBugNum rd = data as Data_QuestMission_RideBugNum;
            if (bar != null)
            {
                bar.UpdateUI(rd.GetCur(), rd.GetNum(), rd.LastCur(), true);
            }
        }

        if (label_missiontip != null)
        {
            label_missiontip.text = Localization.Get(data.Des);
        }
        else {

            Debug.LogError(gameObject.name + "label_missiontip is null");
        }
    }

    public void ResetMissionByAD()
    {
        ResetMission(true);
    }
	
    public void ResetMission(bool isAd = true)
    {
        ////////--------变色
        var anim = GetComponent<Animation>();
        // data_ still holds the old mission here, so its reward is paid before the manager
        // replaces the entry at index.
        System.Action adfinish = () => {
            if (anim)
            {
                anim.enabled = true;
                anim.Play();
            }
            if (data_.CanFinish())
            {
                GetReward();
            }

            RandomMissionManager.Instance.ResetMission(isAd, index);
            Debug.Log("看看看看看看 11111111111111 id= ");

            if(LevelManager.Instance!=null){
                var data = RandomMissionManager.Instance.endlessMissionDatas[index];
                data.isNewMission = true;
            }
            // Cancelling first leaves a single pending redraw. At game end the redraw waits 1.1 s
            // instead of 0.2 s.
            CancelInvoke("RefreshUI2");
            Invoke("RefreshUI2", SetQuestsChildrenActive.useFor == SetQuestsChildrenActive.Enum_Use.gameEnd ? 1.1f : 0.2f);
        };


		// Only this callback, run from the UIAreSure confirmation, spends the 2 Dim. With too few
		// Dim it opens the store and the mission is kept. isAd does not change this path.
		System.Action callback = () => {
        MoneySystem msys = PlayerSystem.Instance.moneySys;
        if (msys.GetMoney(MoneySystem.MoneyType.Dim) >= 2)
        {
            msys.AddMoney(MoneySystem.MoneyType.Dim, -2);
			
			adfinish();
        }
        else
        {
            UIStore.Instance.Show();
        }
		};
		 UIAreSure.GetOrCreateIntance();
		UIAreSure.GetInstance().Init("是否花费2颗钻石刷新任务？",callback,false);
    }

    string SaveKey1()
    {
        return RandomMissionManager.KEY;
    }
    void GetReward()
    {
        data_.reward.GetReward();
    }
    void RefreshUI2()
    {
        if (enabled)
        {
            RefreshUI(RandomMissionManager.Instance.endlessMissionDatas[index]);
        }
    }
}
