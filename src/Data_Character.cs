using UnityEngine;

/// <summary>
/// One character row. The columns are id, name, enegry and hitRockNum. Fields, not properties, so
/// JsonUtility keeps them all.
/// </summary>
public class Data_Character
{
    public string id;
    public string name;
    /// <summary>
    /// Energy steps that fill the bar.
    /// </summary>
    public float enegry;
    /// <summary>
    /// Hits a fire rock takes.
    /// </summary>
    public int hitRockNum;
    public int lv;

    public Data_Character()
    {
    }

    public Data_Character(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        name = p[cursor++];
        enegry = float.Parse(p[cursor++]);
        hitRockNum = int.Parse(p[cursor++]);
    }

    /// <summary>
    /// Reads the player's level of this character, 1 when never saved.
    /// </summary>
    public virtual void Load()
    {
        lv = PlayerPrefs.GetInt("Data_Character" + id + "lv", 1);
    }
}
