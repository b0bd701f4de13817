/*
 * Singleton quest panel built from the UI/Quests resource under a given parent. It fills a child
 * named Grid with rows from one item prefab. Each row holds both a UI_Quest_Mission and a
 * UI_Quest_chengjiu, with only one of them enabled. The panel shows either one row per achievement
 * id or MissionNum mission rows. When a level reaches LevelComplete, Update schedules, once, a
 * staggered reset for each finishable mission row.
 */
using UnityEngine;

public class UI_QuestMissionManager : MonoBehaviour {

    public static UI_QuestMissionManager Instance { get; private set; }

    public bool isChengjiu = false;

    public static void ShowQuestPanel(Transform parent, bool ischengjiu = false)
    {
        // An existing panel only takes the new mode flag, is reactivated and plays its animation.
        // Refresh is not called, so its rows stay as they were built.
        if (Instance != null)
        {
			Instance.isChengjiu = ischengjiu;
			Debug.LogError(" is exist");
            Instance.gameObject.SetActive(true);
            var play = Instance.gameObject.GetComponent<UIPlayAnimation>();

            if (play)
            {
                play.Play(false, false);
            }
            return;
        }

        var prefab = Resources.Load<GameObject>("UI/Quests");
        if (prefab == null)
        {
			Debug.LogError("UI/Quests has no asset");
			return;
		}

        if (parent != null)
        {
			var go = NGUITools.AddChild(parent.gameObject, prefab);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale    = Vector3.one;
			var ui_missionManager      = go.GetComponent<UI_QuestMissionManager>();
            Instance = ui_missionManager;
            Instance.isChengjiu = ischengjiu;
            Instance.Refresh();
        }
    }

    void Refresh()
    {
        if (isChengjiu)
        {
            RefreshChengjiu();
        }
        else
        {
            RefreshMission();
        }
    }
	void RefreshChengjiu(){
		var keys = Data_Util.ChengJiuIDs;
		var cnt  = keys.Length;

        // Mission rows are destroyed and the array is cleared, so a later RefreshMission builds
        // them again.
        if (missionItem != null)
        {
            for (int i = missionItem.Length -1 ; i >= 0; i--)
            {
                Destroy(missionItem[i].gameObject);
            }
            missionItem = null;
        }

        chengjiuItems = new UI_Quest_chengjiu[cnt];
		for (int i = 0; i < cnt; i++) {
            // Rows follow the order of ChengJiuIDs, and each keeps its id for RefreshUI to look
            // up.
            chengjiuItems[i] = CreateChengjiu();
            chengjiuItems[i].id = keys[i];
        }

        
        var grid = GetComponentInChildren<UIGrid>();
        grid.repositionNow = true; // 如果立即刷新,子节点的更新同样会立即生效
        for (int i = 0; i < cnt; i++)
        {
            chengjiuItems[i].RefreshUI();
        }
    }

    void RefreshMission()
    {
        var rmm = RandomMissionManager.Instance;
        if (rmm == null)
        {
            // Builds the mission manager on demand so its mission list exists before the rows read
            // it.
            RandomMissionManager.CreateInstance();
            rmm = RandomMissionManager.Instance;
        }
        var mlist = rmm.endlessMissionDatas;
        
        int misCnt = RandomMissionManager.MissionNum;

        // Rows are built only once; later calls just refresh each row with the entry at its index.
        if (missionItem == null)
        {
            missionItem = new UI_Quest_Mission[misCnt];
            for (int i = 0; i < misCnt; i++)
            {
                missionItem[i] = CreateQuest();
                missionItem[i].index = i;
            }

            var grid = GetComponentInChildren<UIGrid>();
            grid.repositionNow = true;
        }

        for (int i = 0; i < misCnt; i++)
        {
            missionItem[i].RefreshUI(RandomMissionManager.Instance.endlessMissionDatas[i]);
        }
    }

    public UI_Quest_Mission CreateQuest()
    {
        var parent = transform.Find("Grid");
        // Both row builders load the same prefab and switch on only one of its two components.
        // They return null when Grid or the prefab is missing.
        var prefab = Resources.Load<GameObject>(GameConfig.ui_questItemPath);
        if (parent != null && prefab != null)
        {
            var go = NGUITools.AddChild(parent.gameObject, prefab);
            go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            go.GetComponent<UI_Quest_chengjiu>().enabled = false;
            go.GetComponent<UI_Quest_Mission>().enabled = true;
            return go.GetComponent<UI_Quest_Mission>();
        }
        return null;
    }

    public UI_Quest_chengjiu CreateChengjiu(){
        var parent = transform.Find("Grid");
        var prefab = Resources.Load<GameObject>(GameConfig.ui_questItemPath);
        if (parent != null && prefab != null)
        {
            var go = NGUITools.AddChild(parent.gameObject, prefab);
            go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            go.GetComponent<UI_Quest_Mission>().enabled = false;
            go.GetComponent<UI_Quest_chengjiu>().enabled = true;
            return go.GetComponent<UI_Quest_chengjiu>();
        }
        return null;
    }

    public static void HideQuestPanel()
    {
		Debug.Log("hide quest panel");
		if ( Instance != null ) {
			Instance.Hide();
		}
	}

    public UIPlayAnimation playAnim;
    public void Hide()
    {
        if (playAnim != null)
        {
            playAnim.Play(false, false);
            Debug.Log("hide");
        }
        Debug.Log("???");
    }
    void Awake()
    {
		// Has the mission manager check its missions before any row is built. If there is no
		// manager yet, RefreshMission creates one later.
		if(RandomMissionManager.Instance!=null){
			RandomMissionManager.Instance.CheckMissions();
		}
    }
    void Reset()
    {
        if (playAnim == null)
        {
            playAnim = GetComponent<UIPlayAnimation>();
        }
    }
    private int resetcount = 0;
    private float timeCounter;
    // Update is called once per frame
    void Update()
    {
        ///////在关卡结束时重置任务
        if (resetcount > 0)
        {
            // resetcount makes the completion handling run on a single frame for the life of this
            // panel.
            return;
        }

        if (LevelManager.Instance != null && LevelManager.Instance.gameState == (int)LevelManager.State.LevelComplete)
        {
            resetcount++;

            // The array is sized by MissionNum and indexed like the rows, so finishAction[i]
            // belongs to row i. Rows that cannot finish leave a null.
            finishAction = new System.Action[RandomMissionManager.MissionNum];
            for (int i = 0; missionItem != null && i < missionItem.Length; ++i)
            {
                if (missionItem[i].data_.CanFinish())
                {
                    // This takes a copy of i, because the lambda would otherwise capture the
                    // shared loop variable and read its final value when it runs later.
                    int tmpindex = i;
                    finishAction[i] = () => {
                        // Passing false still goes through ResetMission's 2-Dim confirmation; the
                        // flag only reaches RandomMissionManager.
                        missionItem[tmpindex].ResetMission(false);
                        NotificationCenter.Instance.PostNotification(this, "CameraShake");
                        var cameraGo = GameObject.Find("UI Root/Camera");
                        if (cameraGo != null)
                        {
                            var sound = cameraGo.GetComponent<UIPlaySound>();
                            if (sound != null)
                            {
                                sound.Play();
                            }
                        }
                    };
                }
            }
			int ic = 0;
			for( int i=0;i<finishAction.Length;++i ) {
				var act = finishAction[i];
				
				if( act!=null ) {
					// Delays follow the order of finishable rows, not their index. With rows 0 and
					// 2 finishable, Finish1 runs at 1 s and Finish3 at 3 s. Invoke calls by name,
					// so each index needs a FinishN method; three exist, matching the three
					// delays.
					Invoke("Finish"+(i+1),waitTimes[ic++] );
				}
			}
        }
    }
    float[] waitTimes = new float[] { 1f, 3f, 5f, };

    System.Action[] finishAction;
    private UI_Quest_Mission[] missionItem;
    private UI_Quest_chengjiu[] chengjiuItems;
    void Finish1()
    {
        if (finishAction[0]!=null)
        {
            finishAction[0]();
        }
    }
    void Finish2()
    {
        if (finishAction[1] != null)
        {
            finishAction[1]();
        }
    }
    void Finish3()
    {
        if (finishAction[2] != null)
        {
            finishAction[2]();
        }
    }
}
