/*
 * Runs the single revive offer in endless mode. CheckReborn(reborndo, diedo) stores the revive and
 * death callbacks that every later step calls, then either ends the run at once or opens UIReborn.
 * That screen offers an ad option, which actually asks to spend 3 diamonds, and a paid option
 * charged from a GameConfig cost string.
 */
using System;
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

/// <summary>
/// 用于无尽模式里的复活 demo版
/// </summary>
public class RebornManager : MonoBehaviour
{
    public int rebornByMoneyTime;
    public bool isSeeAd;

    System.Action reborndo_;
    System.Action diedo_;

    private bool rebornByAD;

    public string GetRebornCost()
    {

        // The count is clamped to the last entry, so with three cost strings a count of 5 still
        // reads index 2.
        int index = rebornByMoneyTime;

        string[] ts = GameConfig.RebornCostInEndless;

        if (index >= ts.Length)
        {
            index = ts.Length - 1;
        }

        return ts[index];
    }

    /// <summary>
    /// UIReborn界面点击看广告复活按钮时直接调用这个方法
    /// 失败完成后直接走diedo_流程
    /// </summary>
    public void AdReborn()
    {
        rebornByAD = true;
        if (isSeeAd)
        {
            Debug.Log("已经看广告复活过了，不能重复执行");
            return;
        }

        // Set before the dialog opens, so the ad option counts as used even if the player cancels
        // it.
        isSeeAd = true;

        System.Action confirmCB = () =>
        {
            MoneySystem moneySys = PlayerSystem.Instance.moneySys;
            // Confirming revives only when at least 3 diamonds can be spent; otherwise the run
            // ends through diedo_.
            if (moneySys.GetMoney(MoneySystem.MoneyType.Dim) >= 3)
            {
                moneySys.AddMoney(MoneySystem.MoneyType.Dim, -3);
                Reborn();
            }
            else if (diedo_ != null)
            {
                diedo_();
            }
            else
            {
                Debug.LogError("diedo_ delegate is empty!!!");
            }
        };

        UIAreSure.GetOrCreateIntance();
        UIAreSure.GetInstance().Init("是否花费3颗钻石复活？", confirmCB, false);
        UIAreSure.GetInstance().onclickCancel = diedo_;

        Data_record.Instance.isADReborn = true;
    }


    /// <summary>
    /// 扣钱复活 直接返回扣钱成功与否
    /// </summary>
    /// <returns></returns>
    public bool PayRebornCost()
    {

        System.Action failCB = () =>
        {
            UI_NoEnoughM.CreateInstance();
            UI_NoEnoughM.Instance.onCancel += diedo_;

            if (UIReborn.Instance !=  null)
            {
                GameObject.Destroy(UIReborn.Instance.gameObject);
            }
        };

        string cost = GetRebornCost();

        // The amount follows the colon: "gold:50" checks and charges 50 of money type 1, and
        // "dim:" uses type 2. PayMoney itself calls Reborn or failCB, so the returned bool only
        // reports the balance read beforehand.
        if (cost.StartsWith("gold:"))
        {

            string goldAmountStr = cost.Substring(cost.IndexOf(':') + 1);
            int goldAmount = int.Parse(goldAmountStr);

            bool hasEnough = PlayerSystem.Instance.EnoughMoney(1, goldAmount);
            PlayerSystem.Instance.PayMoney(1, goldAmount, this.Reborn, failCB);
            
            return hasEnough;

        }
        else if (cost.StartsWith("dim:"))
        {

            string dimAmountStr = cost.Substring(cost.IndexOf(':') + 1);
            int dimAmount = int.Parse(dimAmountStr);

            bool hasEnough = PlayerSystem.Instance.EnoughMoney(2, dimAmount);
            PlayerSystem.Instance.PayMoney(2, dimAmount, this.Reborn, failCB);

            return hasEnough;
        }
        else
        {
            return true;
        }




    }

    public void Reborn()
    {

        if (reborndo_ != null)
        {
            reborndo_();
        }
        else
        {
            Debug.LogError("reborndo_ delegate is empty!!!!");
        }
    }


    /// <summary>
    /// 一场游戏只能选择一次复活，第二次死后直接走后面的diedo流程
    /// </summary>
    /// <param name="reborndo"></param>
    /// <param name="diedo"></param>
    public void CheckReborn(System.Action reborndo, System.Action diedo)
    {
        reborndo_ = reborndo;
        diedo_ = diedo;

        // With the count starting at 0, the first death opens the revive screen and raises it to
        // 1; a later call finds 1 and goes straight to diedo.
        if (rebornByMoneyTime >= 1)
        {
            diedo();
            return;
        }

        // Incrementing before CheckReborn() makes the first offer price from cost index 1, not 0.
        rebornByMoneyTime++;
        CheckReborn();
    }




    public void CheckReborn()
    {

        UIReborn.CheckInstance();
        string cost = GetRebornCost();

        // Once the ad option is used, the screen is built with just the paid and give-up choices.
        if (isSeeAd)
        {
            UIReborn.Instance.Init(this.PayRebornCost, diedo_, cost);
        }
        else
        {
            UIReborn.Instance.Init(
                  this.AdReborn,
                  this.PayRebornCost,
                  diedo_,
                  cost);
        }

        UIReborn.Instance.onCancel = diedo_;
    }

}
