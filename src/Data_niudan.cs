/*
 * Holds one capsule row and grants its reward. The constructor reads eight columns in a fixed
 * order. IsUnlocked checks the classic-mode and level requirements. AddReward adds num of a
 * currency or item, chosen from the id's last two digits, to the player's systems.
 */
using UnityEngine;

public class Data_niudan {

	/// <summary>
	/// Column order is id, num, pinzhi, quanzong, gaoji, prefabname, unlock, after-flag, so gaoji
	/// is the split[4] that Data_Util reads. Both flags are true only for exactly "1", and the
	/// three integer columns throw if not numeric.
	/// </summary>
	public Data_niudan(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        string numStr = p[cursor++];
        string pinzhiStr = p[cursor++];
        string quanzongStr = p[cursor++];
        string gaojiStr = p[cursor++];
        prefabname = p[cursor++];
        unlock = p[cursor++];
        string isAfterWJStr = p[cursor++];
        afterwujin = isAfterWJStr == "1";
        pinzhi = int.Parse(pinzhiStr);
        quanzong = int.Parse(quanzongStr);
        gaoji = gaojiStr.Equals("1");
        num = int.Parse(numStr);
    }

    public string id
    {
        get;private set;
    }
    public int num
    {
        get;private set;
    }
    public int pinzhi
    {
        get;private set;
    }
    public int quanzong
    {
        get;private set;
    }
    public bool gaoji
    {
        get;private set;
    }
    public string prefabname
    {
        get;private set;
    }
    public string unlock
    {
        get;private set;
    }
    public bool afterwujin
    {
        get;private set;
    }

    /// <summary>
    /// Both requirements must hold. With afterwujin set, classic mode must be open. With unlock
    /// naming a level, that level needs a FinishCount above 0. An unlock id with no level row
    /// counts as no requirement.
    /// </summary>
    public bool IsUnlocked()
    {
        if (afterwujin)
        {
            if (!GameUlti.IsClasicOpen())
            {
                return false;
            }
        }
        if (!string.IsNullOrEmpty(unlock))
        {
            Data_LevelData tld = Data_Util.GetLevelData(unlock);
            if (tld != null)
            {
                return tld.FinishCount > 0;
            }
        }
        return true;
    }

    public void AddReward()
    {
        // Single-digit ids match exactly, and longer ids match by their last two digits, checked
        // in this order. For example, "1207" ends with "07" and adds num PuTao, while "10" falls
        // through to the bug item. A suffix above 16 reaches the error log and grants nothing.
        if (id.Equals("0") ||id.EndsWith("00"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Gold, num);
        }
        else if (id.Equals("1") || id.EndsWith("01"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Dim, num);
        }
        else if (id.Equals("2") || id.EndsWith("02"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.CaoMei, num);
        }
        else if (id.Equals("3") || id.EndsWith("03"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.PinGuoGold, num);
        }
        else if (id.Equals("4") || id.EndsWith("04"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.PuTaoGold, num);
        }
        else if (id.Equals("5") || id.EndsWith("05"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.YinTaoGold, num);
        }
        else if (id.Equals("6") || id.EndsWith("06"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.PinGuo, num);
        }
        else if (id.Equals("7") || id.EndsWith("07"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.PuTao, num);
        }
        else if (id.Equals("8") || id.EndsWith("08"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.XiangJiao, num);
        }
        else if (id.Equals("9") || id.EndsWith("09"))
        {
            PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.YinTao, num);
        }
        else if (id.Equals("10") || id.EndsWith("10"))
        {
            PlayerSystem.Instance.itemSys.BugNum += num;
        }
        else if (id.Equals("11") || id.EndsWith("11"))
        {
            PlayerSystem.Instance.itemSys.BeeNum += num;
        }
        else if (id.Equals("12") || id.EndsWith("12"))
        {
            PlayerSystem.Instance.itemSys.ZhiliaoNum += num;
        }
        else if (id.Equals("13") || id.EndsWith("13"))
        {
            PlayerSystem.Instance.itemSys.HealNum += num;
        }
        else if (id.Equals("14") || id.EndsWith("14"))
        {
            PlayerSystem.Instance.itemSys.ShellNum += num;
        }
        else if (id.Equals("15") || id.EndsWith("15"))
        {
            PlayerSystem.Instance.itemSys.SlowTimeNum += num;
        }
        else if (id.Equals("16") || id.EndsWith("16"))
        {
            PlayerSystem.Instance.itemSys.ZhizhuNum += num;
        }
        else
        {
            Debug.LogError("没有解析" + id);
        }
    }
}
