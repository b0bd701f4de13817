/*
 * Holds one achievement row from the chengjiu table. The base class reads five columns in a fixed
 * order, and each subclass parses the second column as an integer; Data_Util.GetChengjiu picks the
 * subclass from the id prefix.
 */
using UnityEngine;

public class Data_chengjiu  {

    public const string SAVE_KEY_START_ = "chengjiu_";
    /// <summary>
    /// Columns are read in the order id, param, name, description, reward; a row with fewer than
    /// five columns throws IndexOutOfRangeException.
    /// </summary>
    public Data_chengjiu(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        paramStr = p[cursor++];
        name = p[cursor++];
        des = p[cursor++];
        reward = p[cursor++];
    }

    public string GetSaveKey()
    {
        // Each achievement saves under its own key, e.g. "chengjiu_1001".
        return SAVE_KEY_START_ + id;
    }

    public string id
    { get; private set; }

    public string paramStr
    {
        get;private set;
    }
    public string name
    {
        get;private set;
    }
    public string des
    {
        get;private set;
    }
    public string reward
    {
        get;private set;
    }
}
 /// <summary>
 /// The base constructor runs first, so paramStr is already set before int.Parse, which throws on a
 /// non-integer value.
 /// </summary>
 public class Data_chengjiu_MissionMaster:Data_chengjiu
 {
     public int param
     { get; private set; }
     public Data_chengjiu_MissionMaster(string[] p):base(p)
     {
         param = int.Parse(paramStr);
     }
 }
 public class Data_chengjiu_GoldFlyMaster : Data_chengjiu
 {
     public int param
     { get; private set; }
     public Data_chengjiu_GoldFlyMaster(string[] p)
         : base(p)
     {
         param = int.Parse(paramStr);
     }
 }
 public class Data_chengjiu_CharacterUper : Data_chengjiu
 {
     public int param
     { get; private set; }
     public Data_chengjiu_CharacterUper(string[] p)
         : base(p)
     {
         param = int.Parse(paramStr);
     }
 }
 public class Data_chengjiu_TheRich : Data_chengjiu
 {
     public int param
     { get; private set; }
     public Data_chengjiu_TheRich(string[] p)
         : base(p)
     {
         param = int.Parse(paramStr);
     }
 }
 public class Data_chengjiu_MysteryGodenEgg : Data_chengjiu
 {
     public int param
     { get; private set; }
     public Data_chengjiu_MysteryGodenEgg(string[] p)
         : base(p)
     {
         param = int.Parse(paramStr);
     }
 }
