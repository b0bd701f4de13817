using UnityEngine;

/// <summary>
/// One ride row. The columns are id, name and bugType. curLv is the player's, saved under the id.
/// </summary>
public class Data_Ride
{
    public Data_Ride(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        name = p[cursor++];
        bugType = int.Parse(p[cursor++]);
    }

    public string id
    {
        get; private set;
    }
    public string name
    {
        get; private set;
    }
    public int bugType
    {
        get; private set;
    }

    /// <summary>
    /// Share of the ride left, shown on its bar.
    /// </summary>
    public float rate = 1f;

    public int curLv
    {
        get { return PlayerPrefs.GetInt("Data_Ride" + id + "curLv", 0); }
        set { PlayerPrefs.SetInt("Data_Ride" + id + "curLv", value); }
    }
}
