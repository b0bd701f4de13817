/*
 * Each mission is parsed from a row and keeps saved progress under its id. After a run, TakeRun
 * asks the subclass what the run added (RunValue) and how that merges with the old value
 * (Progress): counts add up, while RunMeter and NoHarm keep their best. It also remembers the
 * previous value for display. GetCur and LastCur are capped at num, while CanFinish compares the
 * uncapped progress. ClearProgress resets the mission and deletes its saved key.
 */
using UnityEngine;

/// <summary>
/// One endless mission row. The columns are id, difficult, icon, des, num and reward. Progress is
/// saved under the mission id; LastCur is the progress before the last run.
/// </summary>
public abstract class Data_QuestMission
{
    public Data_QuestMission(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        difficultStr = p[cursor++];
        iconStr = p[cursor++];
        Des = p[cursor++];
        num_ = int.Parse(p[cursor++]);
        // The reward column is trimmed before parsing, so stray spaces around it do not break it.
        reward = Data_Util.GetReward(p[cursor++].Trim());
        cur_ = PlayerPrefs.GetInt(id, 0);
        // At load lastCur equals cur, so the first display shows no change until a run is taken.
        lastCur_ = cur_;
    }

    public string id
    {
        get; private set;
    }
    public string difficultStr
    {
        get; private set;
    }
    public string iconStr
    {
        get; private set;
    }
    public string Des
    {
        get; private set;
    }
    public Data_Reward reward
    {
        get; private set;
    }

    public bool isNewMission;

    int num_;
    protected int cur_;
    int lastCur_;

    public int GetNum()
    {
        return num_;
    }
    public int GetCur()
    {
        // Capped for display, so a saved 150 on a goal of 100 reads 100.
        return Mathf.Min(cur_, num_);
    }
    public int LastCur()
    {
        return Mathf.Min(lastCur_, num_);
    }
    public bool CanFinish()
    {
        // Compares the uncapped progress, so going past num still counts as finished.
        return cur_ >= num_;
    }

    /// <summary>
    /// What one run adds: a count from the level record.
    /// </summary>
    protected abstract int RunValue(Data_RecordLevel record);

    /// <summary>
    /// Counts add up over runs; distance missions keep their best run instead.
    /// </summary>
    protected virtual int Progress(int cur, int run)
    {
        return cur + run;
    }

    public void TakeRun(Data_RecordLevel record)
    {
        // The old value is kept before the update, so LastCur reports progress from before this
        // run.
        lastCur_ = cur_;
        cur_ = Progress(cur_, RunValue(record));
        // Progress is saved right after each run, under the mission id.
        PlayerPrefs.SetInt(id, cur_);
    }

    /// <summary>
    /// Drops the progress, for a mission taken out of its slot.
    /// </summary>
    public void ClearProgress()
    {
        cur_ = 0;
        lastCur_ = 0;
        // Deleting the key makes the next load start from 0 as well.
        PlayerPrefs.DeleteKey(id);
    }
}
public class Data_QuestMission_CollectGold : Data_QuestMission
{
    public Data_QuestMission_CollectGold(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.curGetGoldNum;
    }
}
public class Data_QuestMission_RunMeter : Data_QuestMission
{
    public Data_QuestMission_RunMeter(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return (int)record.runMeter;
    }
    protected override int Progress(int cur, int run)
    {
        // Keeps the best run: a stored 120 and a run of 80 stay 120; a run of 150 gives 150.
        return Mathf.Max(cur, run);
    }
    public int lastCur()
    {
        return LastCur();
    }
}
public class Data_QuestMission_BreakNits : Data_QuestMission
{
    public Data_QuestMission_BreakNits(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.breakNitNum;
    }
}
public class Data_QuestMission_CollectSprite : Data_QuestMission
{
    public Data_QuestMission_CollectSprite(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.curGetSpriteNum;
    }
}
public class Data_QuestMission_NoHarm : Data_QuestMission
{
    public Data_QuestMission_NoHarm(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return (int)record.noHarmRunMeter;
    }
    protected override int Progress(int cur, int run)
    {
        return Mathf.Max(cur, run);
    }
    /// <summary>
    /// The longest run meter climbed without harm.
    /// </summary>
    public float GetMaxNoHarmRunmeter()
    {
        // Returns the uncapped best, so it can exceed num where GetCur would not.
        return cur_;
    }
}
public class Data_QuestMission_RideBugNum : Data_QuestMission
{
    public Data_QuestMission_RideBugNum(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        // rideNum is indexed by bugType; the ride missions read slots 1, 2 and 3.
        return record.rideNum[1];
    }
}
public class Data_QuestMission_BreakStone : Data_QuestMission
{
    public Data_QuestMission_BreakStone(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.getRockNum;
    }
}
public class Data_QuestMission_RideZhiliaoNum : Data_QuestMission
{
    public Data_QuestMission_RideZhiliaoNum(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.rideNum[2];
    }
}
public class Data_QuestMission_RideBeeNum : Data_QuestMission
{
    public Data_QuestMission_RideBeeNum(string[] p) : base(p) { }
    protected override int RunValue(Data_RecordLevel record)
    {
        return record.rideNum[3];
    }
}
