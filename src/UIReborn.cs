using System;
using UnityEngine;

/// <summary>
/// Revive panel, built from the "Reborn" prefab under the UIRoot: shows the price, pays, offers the
/// AD revive when given one, and gives up through onCancel.
/// </summary>
public class UIReborn : MonoBehaviour
{
    public static UIReborn Instance { get; private set; }

    public UILabel label_cost;
    public GameObject go_ad;

    public Action onCancel;
    Action ad_;
    Func<bool> pay_;
    Action die_;

    public static void CheckInstance()
    {
        if (Instance == null)
        {
            GameObject prefab = Resources.Load<GameObject>("Reborn");
            UIRoot uiRoot = FindObjectOfType<UIRoot>();
            Instance = NGUITools.AddChild(uiRoot.gameObject, prefab).GetComponent<UIReborn>();
        }
        Instance.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Init(Func<bool> pay, Action die, string cost)
    {
        Init(null, pay, die, cost);
    }

    /// <summary>
    /// cost reads "gold:N" or "dim:N"; the label shows N.
    /// </summary>
    public void Init(Action ad, Func<bool> pay, Action die, string cost)
    {
        ad_ = ad;
        pay_ = pay;
        die_ = die;
        GameUlti.TrySetLabel(this, label_cost, cost.Substring(cost.IndexOf(':') + 1));
        GameUlti.TrySetGameObjectActive(this, go_ad, ad != null);
    }

    /// <summary>
    /// Short of money, pay opens the not-enough-money pop-up and removes this panel itself.
    /// </summary>
    public void OnClickPay()
    {
        if (pay_())
        {
            Close();
        }
    }

    public void OnClickAD()
    {
        Close();
        ad_();
    }

    public void OnClickCancel()
    {
        Action cancel = onCancel ?? die_;
        Close();
        if (cancel != null)
        {
            cancel();
        }
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
