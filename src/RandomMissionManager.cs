using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three endless missions. Their ids are saved under "RandomMissionManager" and restored at
/// start; a slot with no saved mission gets a new random one.
/// </summary>
public class RandomMissionManager
{
    public const string KEY = "RandomMissionManager";
    public const int MissionNum = 3;

    public static RandomMissionManager Instance { get; private set; }

    public List<Data_QuestMission> endlessMissionDatas = new List<Data_QuestMission>();

    Data_RecordLevel checkedRecord_;

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            Instance = new RandomMissionManager();
            Instance.Load();
        }
    }

    void Load()
    {
        string[] ids = PlayerPrefs.GetString(KEY, string.Empty).Split(',');
        for (int i = 0; i < MissionNum; i++)
        {
            Data_QuestMission m = null;
            if (i < ids.Length && !string.IsNullOrEmpty(ids[i]))
            {
                m = Data_Util.GerEndlessMission(ids[i]);
            }
            endlessMissionDatas.Add(m ?? NewMission());
        }
        Save();
    }

    /// <summary>
    /// A random mission that no slot holds yet, among those GerEndlessMission reads back
    /// (GetAllDataQuestMission holds exactly those), so it keeps its slot after a restart.
    /// </summary>
    Data_QuestMission NewMission()
    {
        List<string> ids = new List<string>(Data_Util.GetAllDataQuestMission().Keys);
        ids.RemoveAll(id => endlessMissionDatas.Exists(d => d != null && d.id == id));
        return Data_Util.GerEndlessMission(ids[Random.Range(0, ids.Count)]);
    }

    void Save()
    {
        string[] ids = new string[endlessMissionDatas.Count];
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = endlessMissionDatas[i].id;
        }
        PlayerPrefs.SetString(KEY, string.Join(",", ids));
    }

    /// <summary>
    /// Each mission takes the last finished run once.
    /// </summary>
    public void CheckMissions()
    {
        Data_RecordLevel record = Data_RecordLevel.Instance;
        if (record == null || !record.isOver || record == checkedRecord_)
        {
            return;
        }
        checkedRecord_ = record;
        foreach (Data_QuestMission m in endlessMissionDatas)
        {
            m.TakeRun(record);
        }
    }

    public void ResetMission(bool isAd, int index)
    {
        Data_QuestMission old = endlessMissionDatas[index];
        old.ClearProgress();
        endlessMissionDatas[index] = NewMission();
        Save();
        Debug.Log(string.Format("任务{0}换成了{1}", old.id, endlessMissionDatas[index].id));
    }
}
