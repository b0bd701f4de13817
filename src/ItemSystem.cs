/*
 * Every count is read from and written to PlayerPrefs on each access, with no copy kept in memory;
 * a count never set reads as 0.
 */
using UnityEngine;

/// <summary>
/// Counts of the props the player owns, each saved in PlayerPrefs when it changes.
/// </summary>
public class ItemSystem
{
    public int BugNum { get { return Get("BugNum"); } set { Set("BugNum", value); } }
    public int BeeNum { get { return Get("BeeNum"); } set { Set("BeeNum", value); } }
    public int ZhiliaoNum { get { return Get("ZhiliaoNum"); } set { Set("ZhiliaoNum", value); } }
    public int HealNum { get { return Get("HealNum"); } set { Set("HealNum", value); } }
    public int ShellNum { get { return Get("ShellNum"); } set { Set("ShellNum", value); } }
    public int SlowTimeNum { get { return Get("SlowTimeNum"); } set { Set("SlowTimeNum", value); } }
    public int ZhizhuNum { get { return Get("ZhizhuNum"); } set { Set("ZhizhuNum", value); } }

    int Get(string name)
    {
        // The key joins the type name with the property name, e.g. "ItemSystemBugNum", so a
        // subclass would read different keys.
        return PlayerPrefs.GetInt(GetType() + name, 0);
    }

    void Set(string name, int num)
    {
        PlayerPrefs.SetInt(GetType() + name, num);
    }
}
