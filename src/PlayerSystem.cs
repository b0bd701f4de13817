using System;
using UnityEngine;

/// <summary>
/// The player's systems, made once by CreateInstance: wallet, props, events, prices and upgrades.
/// </summary>
public class PlayerSystem
{
    public static PlayerSystem Instance { get; private set; }

    public MoneySystem moneySys = new MoneySystem();
    public ItemSystem itemSys = new ItemSystem();
    public PlayerEventSystem eventSys = new PlayerEventSystem();
    public AttributeSystem attributeSys = new AttributeSystem();
    public IAPManager iap;

    // Granted by AD's purchases; AD's Start grants the owned ones again on every launch.
    public bool isDoubleGold;
    public bool isWuXianTi;
    public bool isXinShouLiBao;

    public static void CreateInstance()
    {
        if (Instance != null)
        {
            return;
        }
        Instance = new PlayerSystem();
        Instance.moneySys.LoadData();
        Instance.attributeSys.LoadData();
        Instance.iap = new IAPManager();
        Instance.iap.Init();
        AudioListener.volume = PlaySound ? 1f : 0f;
    }

    /// <summary>
    /// UISetUp saves "audioOffOn" as 1 when the sound is off.
    /// </summary>
    public static bool PlaySound
    {
        get { return PlayerPrefs.GetInt("audioOffOn", 0) != 1; }
    }

    const string KEY_CHARACTER = "PlayerSystemcurCharacterID";
    public int curCharacterID
    {
        get { return PlayerPrefs.GetInt(KEY_CHARACTER, 1); }
        set { PlayerPrefs.SetInt(KEY_CHARACTER, value); }
    }

    public Data_Character curCharacter
    {
        get { return Data_Util.GetCharacter(curCharacterID.ToString()); }
    }

    public int GetHitRockNum()
    {
        return curCharacter.hitRockNum;
    }

    public bool EnoughMoney(int type, int amount)
    {
        return moneySys.GetMoney((MoneySystem.MoneyType)type) >= amount;
    }

    /// <summary>
    /// Pays in gold: onPaid runs after the payment, onShort when the gold is not enough.
    /// </summary>
    public void PayMoney(int amount, Action onPaid, Action onShort)
    {
        PayMoney((int)MoneySystem.MoneyType.Gold, amount, onPaid, onShort);
    }

    public void PayMoney(int type, int amount, Action onPaid, Action onShort)
    {
        if (EnoughMoney(type, amount))
        {
            moneySys.AddMoney((MoneySystem.MoneyType)type, -amount);
            if (onPaid != null)
            {
                onPaid();
            }
        }
        else
        {
            Debug.Log("钱不够:" + (MoneySystem.MoneyType)type + " " + amount);
            if (onShort != null)
            {
                onShort();
            }
        }
    }

    /// <summary>
    /// Pays in diamonds; short of them, nothing is paid and onPaid does not run.
    /// </summary>
    public void PayRMB(int amount, Action onPaid)
    {
        PayMoney((int)MoneySystem.MoneyType.Dim, amount, onPaid, null);
    }
}
