/*
 * Holds the jiangliguan_endless list and saves the whole object as one JSON string under KEY; Load
 * returns an empty record when nothing is saved.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records kept as one JSON text in PlayerPrefs.
/// </summary>
public class Data_Record2
{
    public const string KEY = "Data_Record2";

    public List<int> jiangliguan_endless = new List<int>();

    public static Data_Record2 Load()
    {
        if (PlayerPrefs.HasKey(KEY))
        {
            return JsonUtility.FromJson<Data_Record2>(PlayerPrefs.GetString(KEY));
        }
        return new Data_Record2();
    }

    public void Save()
    {
        PlayerPrefs.SetString(KEY, JsonUtility.ToJson(this));
    }
}
