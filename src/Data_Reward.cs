/*
 * Rewards built from {type, value} pairs. The base reads the amount from the second element. Each
 * subclass gives its icon sprite name and adds num to gold or diamonds in the player's wallet.
 */
using UnityEngine;

/// <summary>
/// A reward, built from {type, value}, e.g. {"gold", "100"}.
/// </summary>
public abstract class Data_Reward
{
    public Data_Reward(string[] p)
    {
        // Only p[1] is read here, and it must be an integer; int.Parse throws on text such as
        // "abc".
        num = int.Parse(p[1]);
    }

    public int num
    {
        get; private set;
    }

    public abstract string GetIcon();

    /// <summary>
    /// Adds the reward to the wallet.
    /// </summary>
    public abstract void GetReward();
}
public class Data_Reward_Gold : Data_Reward
{
    public Data_Reward_Gold(string[] p) : base(p) { }

    public override string GetIcon()
    {
        return "icon_gold";
    }

    public override void GetReward()
    {
        PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Gold, num);
    }
}
public class Data_Reward_Dim : Data_Reward
{
    public Data_Reward_Dim(string[] p) : base(p) { }

    public override string GetIcon()
    {
        return "icon_dim";
    }

    public override void GetReward()
    {
        PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Dim, num);
    }
}
