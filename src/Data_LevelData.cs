using UnityEngine;

/// <summary>
/// One level row. The columns are id, name and starNum. FinishCount and MaxFinishNum are the
/// player's, saved under the level id.
/// </summary>
public class Data_LevelData
{
    public Data_LevelData(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        name = p[cursor++];
        starNum = int.Parse(p[cursor++]);
    }

    public string id
    {
        get; private set;
    }
    public string name
    {
        get; private set;
    }
    /// <summary>
    /// Stars the level gives: one a finish, up to this many.
    /// </summary>
    public int starNum
    {
        get; private set;
    }

    int finishCount_;
    public int FinishCount
    {
        get { return finishCount_; }
        set
        {
            finishCount_ = value;
            PlayerPrefs.SetInt(SaveKey("FinishCount"), finishCount_);
        }
    }

    int maxFinishNum_;
    /// <summary>
    /// The stars won, never less than before.
    /// </summary>
    public int MaxFinishNum
    {
        get { return maxFinishNum_; }
        set
        {
            if (value > maxFinishNum_)
            {
                maxFinishNum_ = value;
                PlayerPrefs.SetInt(SaveKey("MaxFinishNum"), maxFinishNum_);
            }
        }
    }

    /// <summary>
    /// Counts one more finish and the stars it wins.
    /// </summary>
    public void Finish()
    {
        FinishCount++;
        MaxFinishNum = Mathf.Min(FinishCount, starNum);
    }

    string SaveKey(string field)
    {
        return "Data_LevelData" + id + field;
    }

    public void Load()
    {
        finishCount_ = PlayerPrefs.GetInt(SaveKey("FinishCount"), 0);
        maxFinishNum_ = PlayerPrefs.GetInt(SaveKey("MaxFinishNum"), 0);
    }
}
