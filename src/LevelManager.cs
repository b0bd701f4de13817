using UnityEngine;

/// <summary>
/// Runs a level: after init, the first tap starts the battle; while playing, the run meter follows
/// the climber's height above "StartGame"; reaching "End" completes the level, and in an endless
/// level a death not revived does.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public enum State
    {
        Ready = 0,
        Playing = 1,
        LevelComplete,
        GameOver,
    }

    public static LevelManager Instance { get; private set; }

    public string levelID = "L1";
    public int levelType = LevelType.normal;
    public int gameState = (int)State.Ready;
    public Data_LevelData leveldata { get; private set; }
    public bool isStartBattle { get; private set; }
    public bool IsFinishInit { get; private set; }

    /// <summary>
    /// Same scale as UI_RunRate's total: run meters per unit of height.
    /// </summary>
    public const float MeterPerUnit = 0.51f;

    Transform startMark_;
    Transform endMark_;

    public float runMeter
    {
        get { return Data_RecordLevel.Instance.runMeter; }
    }

    void Awake()
    {
        Instance = this;
        Data_RecordLevel.CreateInstance();
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        leveldata = Data_Util.GetLevelData(levelID);
        startMark_ = GameObject.Find("StartGame").transform;
        GameObject end = GameObject.Find("End");
        if (end != null)
        {
            endMark_ = end.transform;
        }
        IsFinishInit = true;
    }

    void Update()
    {
        if (!IsFinishInit)
        {
            return;
        }
        if (!isStartBattle)
        {
            if (GameInput.GetMouseButtonDown(0))
            {
                StartBattle();
            }
            return;
        }
        if (gameState != (int)State.Playing)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }
        Data_RecordLevel record = Data_RecordLevel.Instance;
        record.runMeter = Mathf.Max(record.runMeter, (me.transform.position.y - startMark_.position.y) * MeterPerUnit);
        if (!record.isHurt)
        {
            record.noHarmRunMeter = record.runMeter;
        }
        if (endMark_ != null && me.transform.position.y >= endMark_.position.y)
        {
            LevelComplete();
        }
    }

    /// <summary>
    /// The egg that flew out is spent: one stamina point, unless stamina is unlimited.
    /// </summary>
    void StartBattle()
    {
        isStartBattle = true;
        gameState = (int)State.Playing;
        if (GameCenter.instance != null)
        {
            GameCenter.instance.canGo = true;
        }
        PlayerSystem.CreateInstance();
        TiliManager.CreateInstance();
        if (!PlayerSystem.Instance.isWuXianTi && TiliManager.Instance.CurTili > 0)
        {
            TiliManager.Instance.CurTili--;
        }
        PlayerSystem.Instance.eventSys.BreakOut();
        Debug.Log("开始战斗:" + levelID);
    }

    public void LevelComplete()
    {
        gameState = (int)State.LevelComplete;
        Data_RecordLevel record = Data_RecordLevel.Instance;
        record.isOver = true;
        if (leveldata != null)
        {
            leveldata.Finish();
        }
        PlayerSystem ps = PlayerSystem.Instance;
        ps.moneySys.Gold += ps.isDoubleGold ? record.curGetGoldNum * 2 : record.curGetGoldNum;
        if (ps.isDoubleGold)
        {
            foreach (UIShowCollectGold show in FindObjectsOfType<UIShowCollectGold>())
            {
                show.DoDouble();
            }
        }
        Data_record.Instance.UpdateSpriteInLevel(record.curGetSpriteNum);
        Data_record.Instance.AddSprite(record.curGetSpriteNum);
        RandomMissionManager.CreateInstance();
        RandomMissionManager.Instance.CheckMissions();
        Debug.Log(string.Format("关卡完成 {0} 米:{1} 金币:{2} 精灵:{3}", levelID, (int)record.runMeter, record.curGetGoldNum, record.curGetSpriteNum));
    }

    /// <summary>
    /// The climber died and was not revived. An endless level has no "End": its run completes
    /// here, as reaching "End" completes other levels.
    /// </summary>
    public void GameOver()
    {
        if (levelType == LevelType.endless)
        {
            LevelComplete();
            return;
        }
        gameState = (int)State.GameOver;
        Data_RecordLevel.Instance.isOver = true;
        Debug.Log("游戏结束:" + levelID);
    }
}
