/*
 * Runs the in-game store. The first instance created becomes Instance. Start routes a click on
 * every active child UIButton named "BG" to OnClickBuy, which picks a product id from the parent
 * object's name and passes it to SDKMessage.Buy. RefreshMoney fills the five price labels from the
 * IAP price map using the same ids. Every frame, Update shows or hides the owned markers and turns
 * off the buy collider and price label of each one-time item (isDoubleGold, isWuXianTi,
 * isXinShouLiBao) once it is owned. Show and OnClickBack only play the "buyIn" and "buyOut" clips,
 * set isShow and notify AD; the panel is never destroyed.
 */
using UnityEngine;
using System;

public class UIStore : MonoBehaviour {
    public UILabel label_double;
    public UILabel label_gold1;
    public UILabel label_gold2;
    public UILabel label_dim1;
    public UILabel label_dim2;

    public UILabel label_XinShou;
    public UILabel label_WuXian;
    public GameObject go_double;
    public GameObject go_TiLi;
    public GameObject go_XinShou;
    public static UIStore Instance { get; private set; }

    public bool isShow { get; private set; }

    /// <summary>
    /// The Animation component is enabled before playing in case it was left disabled.
    /// </summary>
    public void OnClickBack(GameObject go) {
        Debug.Log("bbbbbbbbbbbbb");
        gameObject.GetComponent<Animation>().enabled = true;
        gameObject.GetComponent<Animation>().Play("buyOut");
        isShow = false;
       
        AD.ShopEnd();
    }

    void OnDestroy() {
        if (Instance == this) {
            Instance = null;
        }
    }

    public void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    void Start() {
        // GetComponentsInChildren without includeInactive returns only active buttons, so a "BG"
        // button that is inactive at Start never gets the handler.
        UIButton[] bs = GetComponentsInChildren<UIButton>();
        for (int i = 0; i < bs.Length; i++) {
            var b = bs[i];
            if (b.name.Equals("BG")) {
                UIEventListener.Get(b.gameObject).onClick += OnClickBuy;
            }
        }

        RefreshMoney();
    }

    public void OnClickBuy(GameObject go) {
        if (go.name.Equals("BG")) {
            // The product is chosen by the button's parent name, lowercased; for example, a parent
            // named "DoubleGold" matches "doublegold" and buys id "3".
            string str = (go.transform.parent.gameObject.name);
            switch (str.ToLower()) {
                case "doublegold":
                    SDKMessage.GetOrCreateInstance().Buy("3");
                    break;
                case "a":
                    SDKMessage.GetOrCreateInstance().Buy("6");
                    break;
                case "b":
                    SDKMessage.GetOrCreateInstance().Buy("7");
                    break;
                case "c":
                    SDKMessage.GetOrCreateInstance().Buy("4");
                    break;
                case "d":
                    SDKMessage.GetOrCreateInstance().Buy("5");
                    break;
                case "e":
                    SDKMessage.GetOrCreateInstance().Buy("1");
                    break;
                case "f":
                    SDKMessage.GetOrCreateInstance().Buy("8");
                    break;
                case "g":
                    SDKMessage.GetOrCreateInstance().Buy("2");
                    break;
                // An unrecognised parent name buys nothing.
                default:
                    break;
            }

        }
    }

    void Update() {
        if (go_double) {
            // The owned markers follow PlayerSystem's flags on every frame.
            go_double.SetActive(PlayerSystem.Instance.isDoubleGold);
        }

        if (go_TiLi) {
            go_TiLi.SetActive(PlayerSystem.Instance.isWuXianTi);
        }

        if (go_XinShou) {
            go_XinShou.SetActive(PlayerSystem.Instance.isXinShouLiBao);
        }

        // Each of these labels needs a parent with a BoxCollider2D; turning that collider off
        // stops a second purchase of an item already owned.
        var box = label_double.transform.parent.GetComponent<BoxCollider2D>();
        box.enabled = !PlayerSystem.Instance.isDoubleGold;
        label_double.gameObject.SetActive(!PlayerSystem.Instance.isDoubleGold);

        var box2 = label_XinShou.transform.parent.GetComponent<BoxCollider2D>();
        box2.enabled = !PlayerSystem.Instance.isXinShouLiBao;
        label_XinShou.gameObject.SetActive(!PlayerSystem.Instance.isXinShouLiBao);

        var box3 = label_WuXian.transform.parent.GetComponent<BoxCollider2D>();
        box3.enabled = !PlayerSystem.Instance.isWuXianTi;
        label_WuXian.gameObject.SetActive(!PlayerSystem.Instance.isWuXianTi);
    }

    private void AreYouBuy(string v1, Action v2) {
        UIAreSure c = UIAreSure.GetOrCreateIntance();
        c.Show();
        c.Init(v1, v2, false);
    }

    public void DoubleGlod(string needMoney) {
        label_double.text = needMoney;
    }

    public void Glod1(string needMoney) {
        label_gold1.text = needMoney;
    }

    public void Glod2(string needMoney) {
        label_gold2.text = needMoney;
    }

    public void Diamond1(string needMoney) {
        label_dim1.text = needMoney;
    }

    public void Diamond2(string needMoney) {
        label_dim2.text = needMoney;
    }

    public void RefreshMoney() {
        var dic = PlayerSystem.Instance.iap.jiageMap;
        // Keys 3, 6, 7, 4 and 5 are the ids OnClickBuy sends for doublegold, a, b, c and d.
        DoubleGlod(dic["3"]);
        Glod1(dic["6"]);
        Glod2(dic["7"]);
        Diamond1(dic["4"]);
        Diamond2(dic["5"]);
        Debug.Log("<color=red>刷新价格</color>");
    }

    /// <summary>
    /// Marks the store as shown and plays the entry clip; AD.ShopStart pairs with the AD.ShopEnd in
    /// OnClickBack.
    /// </summary>
    internal void Show() {
        Debug.Log("显示商店界面");
        isShow = true;
        gameObject.GetComponent<Animation>().enabled = true;
        gameObject.GetComponent<Animation>().Play("buyIn");
        AD.ShopStart();
    }
}
