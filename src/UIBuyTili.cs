/*
 * Runs a popup for buying tili (stamina). There is one shared instance, created on demand from the
 * "BuyTili" prefab under the UIRoot, and it clears its static reference when destroyed. Show plays
 * all the child tweens forward and fills the price label from the IAP price map. Hide plays them
 * in reverse and destroys the whole object, so every new showing has to go through
 * GetOrCreateIntance again. The button handlers spend one Dim after a confirmation, buy through
 * TiliManager, or start SDK purchase "2".
 */
using System;
using UnityEngine;

public class UIBuyTili : MonoBehaviour {
    private static UIBuyTili _instance;
    public UITweener[] ts;
    public  UILabel label_jiage;
    private float lastShowTime;
    private static Action ie;

    public static UIBuyTili GetInstance() {
        return _instance;
    }

    /// <summary>
    /// Builds the popup only when no instance exists, parenting it under the first UIRoot found,
    /// centred and scaled by 1.5; otherwise it returns the existing one.
    /// </summary>
    public static UIBuyTili GetOrCreateIntance() {
        if (_instance == null) {
            GameObject gg = Resources.Load<GameObject>("BuyTili");
            GameObject obj = Instantiate(gg);
            var root = FindObjectOfType<UIRoot>();
            obj.transform.parent = root.transform;
            var t = obj.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one * 1.5f;

            _instance = obj.GetComponent<UIBuyTili>();
        }

        return GetInstance();
    }

    void Start() {
        // Refills the tween list from the children, the same as the GetAllTs context-menu command,
        // which can store the list in the prefab ahead of time.
        ts = GetComponentsInChildren<UITweener>();
    }

    void OnDestroy() {
        if (_instance == this) {
            _instance = null;
        }
    }

    public void Show() {
        // Calls within one second of the previous Show are ignored. lastShowTime starts at 0, so a
        // Show at Time.time 0.5 is skipped too.
        if (Time.time - lastShowTime < 1) return;
        lastShowTime = Time.time;
        gameObject.SetActive(true);
        for (int i = 0; i < ts.Length; i++) {
            // Each tween is enabled, played forward, then reset to its start, so the animation
            // always runs from the beginning.
            ts[i].enabled = true;
            ts[i].PlayForward();
            ts[i].ResetToBeginning();
        }

        if (label_jiage != null) {
            // Reads the price stored under product id "2", the same id BuyForever sends to the
            // SDK.
            label_jiage.text = PlayerSystem.Instance.iap.jiageMap["2"];
        }
    }

    public void Hide() {
        for (int i = 0; i < ts.Length; i++) {
            ts[i].enabled = true;
            ts[i].PlayReverse();
            ts[i].ResetToBeginning();
        }
        // After 0.1 seconds the object is destroyed rather than deactivated.
        Invoke("DisActive", 0.1f);
    }

    void DisActive() {
        Destroy(gameObject);
    }

    [ContextMenu("get all ts")]
    void GetAllTs() {
        ts = GetComponentsInChildren<UITweener>();
    }

    public void WatchVideo() {
        // Grants one tili.
        Action adfinish = () => {
            TiliManager.Instance.CurTili++;
        };
        Action byDim = () => {
            MoneySystem m = PlayerSystem.Instance.moneySys;
            // Takes one Dim and grants tili only when at least one is held; otherwise it opens the
            // store.
            if (m.GetMoney(MoneySystem.MoneyType.Dim) >= 1) {
                m.AddMoney(MoneySystem.MoneyType.Dim, -1);
                adfinish();
            } else {
                UIStore.Instance.Show();
            }
        };

        UIAreSure.GetOrCreateIntance();
        // The confirmation dialog receives byDim as its callback, so nothing is spent until the
        // player confirms.
        UIAreSure.GetInstance().Init("是否花费1颗钻石购买体力？", byDim, false);
    }

    public void Use100() {
        // Makes sure a TiliManager exists before it is used.
        if (TiliManager.Instance == null) {
            TiliManager.CreateInstance();
        }

        TiliManager.Instance.BuyTili();
    }

    public void BuyForever() {
        if (TiliManager.Instance == null) {
            TiliManager.CreateInstance();
        }

        SDKMessage.GetOrCreateInstance().Buy("2");
    }
}
