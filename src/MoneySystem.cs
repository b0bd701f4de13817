/*
 * Balances sit in a dictionary keyed by currency and mirror PlayerPrefs: LoadData fills it from
 * stored keys, and every set updates both, so SaveData only writes back what is already stored. A
 * currency never loaded or set reads 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wallet. Every balance is saved in PlayerPrefs as soon as it changes.
/// </summary>
public class MoneySystem : I_System
{
    public enum MoneyType
    {
        Gold = 1,
        Dim = 2,
        /// <summary>
        /// Diamond shares the value 2 with Dim, so both name one balance.
        /// </summary>
        Diamond = Dim,
        /// <summary>
        /// Counting on from Diamond, CaoMei is 3 and YinTao ends at 10.
        /// </summary>
        CaoMei,
        PinGuoGold,
        PuTaoGold,
        YinTaoGold,
        PinGuo,
        PuTao,
        XiangJiao,
        YinTao,
    }

    Dictionary<MoneyType, int> money_ = new Dictionary<MoneyType, int>();

    public int Gold
    {
        get { return GetMoney(MoneyType.Gold); }
        set { SetMoney(MoneyType.Gold, value); }
    }
    public int Dim
    {
        get { return GetMoney(MoneyType.Dim); }
        set { SetMoney(MoneyType.Dim, value); }
    }

    public int GetMoney(MoneyType type)
    {
        int num;
        return money_.TryGetValue(type, out num) ? num : 0;
    }

    public void AddMoney(MoneyType type, int num)
    {
        // Spending passes a negative num; no floor is applied here, e.g. 50 plus -80 stores -30.
        // PlayerSystem.PayMoney checks the balance first.
        SetMoney(type, GetMoney(type) + num);
    }

    void SetMoney(MoneyType type, int num)
    {
        money_[type] = num;
        PlayerPrefs.SetInt(SaveKey(type), num);
    }

    string SaveKey(MoneyType type)
    {
        return GetType() + type.ToString();
    }

    public void SaveData()
    {
        foreach (var pair in money_)
        {
            PlayerPrefs.SetInt(SaveKey(pair.Key), pair.Value);
        }
    }

    public void LoadData()
    {
        foreach (MoneyType type in System.Enum.GetValues(typeof(MoneyType)))
        {
            // Keys never written are skipped, so the entry stays absent and GetMoney returns 0.
            if (PlayerPrefs.HasKey(SaveKey(type)))
            {
                money_[type] = PlayerPrefs.GetInt(SaveKey(type));
            }
        }
    }
}
