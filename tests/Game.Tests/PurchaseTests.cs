/*
 * Builds a scene with the AD bridge and a store, then drives purchases, popups and settings,
 * checking the wallet, the ownership flags and the recorded Android calls. The AD object's
 * start-up records three calls, which is why several tests skip the first three. Payments count as
 * unpaid unless AndroidJavaClass.AnswerNextPayPaid is called just before, so tests choose the
 * outcome of each pay call. Restart keeps PlayerPrefs, so a test can check that what it bought is
 * loaded again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    AD ad;

    /// <summary>
    /// The AD node is activated with the UI root, and running 0.2 seconds lets both finish their
    /// start-up before a test acts.
    /// </summary>
    UIStore Shop()
    {
        var a = GameScene.Node("AD");
        ad = a.AddComponent<AD>();
        var root = GameScene.Node("UI Root");
        root.AddComponent<UIRoot>();
        var store = GameScene.BuildStore(root);
        a.SetActive(true);
        root.SetActive(true);
        Host.Run(0.2f);
        return store;
    }

    /// <summary>
    /// Sends OnClick to a store button's BG child, as a tap on it would.
    /// </summary>
    static void Click(string product) => GameObject.Find("UI Root/store/" + product + "/BG").SendMessage("OnClick");
    static MoneySystem M => PlayerSystem.Instance.moneySys;
    static string[] Calls(string start) => AndroidJavaClass.Calls.Where(c => c.StartsWith(start)).ToArray();
    static void Sure() => UIAreSure.GetInstance().OnClickOK();

    /// <summary>
    /// CreateInstance comes first so that Instance exists when CurTili is set.
    /// </summary>
    static void Tili(int n)
    {
        TiliManager.CreateInstance();
        TiliManager.Instance.CurTili = n;
    }

    [Fact]
    public void J7_ADBridge()
    {
        Shop();
        // Start-up records Init, reads the show_more_btn setting and asks for undelivered items.
        Assert.Equal(new[] { "Init", "GetConfig:show_more_btn", "FaFangDaoJu" }, AndroidJavaClass.Calls);
        AndroidJavaClass.AnswerNextPayPaid();
        ad.Pay("8");
        // Product 8 grants 8000 gold and 60 diamonds.
        Assert.Equal((8000, 60), (M.Gold, M.Dim));
        ad.SendMessage("SetisbnButton", "false");
        ad.SendMessage("isbn_txt", "ISBN 1");
        Assert.False(AD.Show_isbn_Btn);
        Assert.Equal("ISBN 1", AD.bnText);
        AD.LevelEnd();
        Host.Press(KeyCode.Escape);
        Host.Step();
        // Each pay call records the product id as its second comma field; LevelEnd sends an event
        // and Escape records exitGame.
        Assert.Equal(new[] { "pay:特惠礼包,8,2000,获得60钻石、8000萤火虫", "SendEvent:LevelEnd", "exitGame" }, AndroidJavaClass.Calls.Skip(3));
    }

    [Fact]
    public void J8_StorePanel()
    {
        var s = Shop();
        // Store prices come from the product table.
        Assert.Equal("20元", s.label_double.text);
        Assert.Equal("28元", s.label_dim2.text);
        s.SendMessage("Show");
        Assert.True(s.isShow);
        AndroidJavaClass.AnswerNextPayPaid();
        Click("DoubleGold");
        Host.Step();
        Assert.True(PlayerSystem.Instance.isDoubleGold);
        // Once double gold is owned its price label and collider are switched off.
        Assert.False(s.label_double.gameObject.activeSelf);
        Assert.False(s.label_double.transform.parent.GetComponent<BoxCollider2D>().enabled);
        Assert.True(s.label_XinShou.gameObject.activeSelf);
        s.OnClickBack(null);
        Assert.False(s.isShow);
        // Opening and closing the store each send one event.
        Assert.Equal(new[] { "SendEvent:ShopStart", "SendEvent:ShopEnd" }, Calls("SendEvent:Shop"));
    }

    [Fact]
    public void J9_StoreButtons()
    {
        var s = Shop().gameObject;
        var pack = GameScene.Node("LiBao1", s);
        GameScene.Node("LiBao2", s);
        GameScene.Node("Botton", GameObject.Find("UI Root/store/E/BG"));
        GameScene.Node("Botton", GameObject.Find("UI Root/store/G/BG"));
        var lb = GameScene.Add<ADLBButton>(s, "lb");
        lb.ButtonID = "1";
        var close = pack.AddComponent<LiBaoButton>();
        var adb = GameScene.Add<ADButton>(s, "adb");
        adb.ButtonID = "5";
        var flash = GameScene.Add<AD_flash_TXT>(s, "flash");
        flash.ui_lable = GameScene.Label(flash.gameObject, "text");
        var even = GameScene.Add<ButtonEven>(s, "even");
        ad.SendMessage("flash_txt", "sale");
        Host.Step();
        Assert.Equal("sale", flash.ui_lable.text);
        Assert.NotNull(lb.JG2);
        close.Close();
        Assert.False(pack.activeSelf);
        lb.ClickButton();
        Assert.True(pack.activeSelf);
        // Product 5 is clicked unpaid, so no diamonds arrive.
        adb.SendMessage("OnClick");
        even.PauseStart();
        Assert.Equal(0, M.Dim);
        Assert.Equal(new[] { "pay:380钻石,5,2800,获得380钻石", "SendEvent:PauseStart" }, AndroidJavaClass.Calls.Skip(3));
    }

    [Fact]
    public void J10_SetUp()
    {
        Shop();
        ad.SendMessage("SetMoreButton", "false");
        ad.SendMessage("about_txt", "about us");
        bool back = false;
        var ui = UISetUp.GetOrCreateInstance();
        ui.onClickBack = () => back = true;
        Host.Step();
        Assert.Same(GameObject.Find("UI Root").transform, ui.transform.parent);
        Assert.False(ui.MoreButton.activeSelf);
        Assert.True(ui.soundOn.activeSelf);
        ui.soundbutton.SendMessage("OnClick");
        Assert.True(ui.soundOff.activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(PlayerSystem.PlaySound);
        ui.soundbutton.SendMessage("OnClick");
        Assert.True(PlayerSystem.PlaySound);
        ui.about.SendMessage("OnClick");
        Assert.Equal("about us", ShowInfo.GetInstance().info.text);
        ui.backbutton.SendMessage("OnClick");
        Host.Run(0.6f);
        // The back button runs onClickBack and destroys the panel within 0.6 seconds.
        Assert.True(back && ui == null);
        // Opening and closing settings each send one event.
        Assert.Equal(new[] { "SendEvent:SettingStart", "SendEvent:SettingEnd" }, Calls("SendEvent:Setting"));
    }

    [Fact]
    public void J11_ShowInfo()
    {
        Shop();
        int cancels = 0;
        var info = ShowInfo.GetOrCreateIntance();
        Assert.Same(info, ShowInfo.GetOrCreateIntance());
        info.Init("hello");
        info.onclickCancel = () => cancels++;
        Assert.Equal("hello", info.info.text);
        Assert.Equal(120f, info.transform.localPosition.y);
        // Only the first cancel runs the callback; the second finds the box already closing.
        info.OnClickCancel();
        info.OnClickCancel();
        Host.Step();
        Assert.Equal(1, cancels);
        Assert.Null(ShowInfo.GetInstance());
    }

    [Fact]
    public void J12_NoEnoughM()
    {
        Shop();
        Tili(3);
        TiliManager.Instance.BuyTili();
        var pop = UI_NoEnoughM.Instance;
        Assert.Same(GameObject.Find("UI Root").transform, pop.transform.parent);
        Assert.Equal(0.6f, pop.transform.localScale.x);
        // With no gold, BuyTili opens the popup and changes neither gold nor tili.
        Assert.Equal((0, 3), (M.Gold, TiliManager.Instance.CurTili));
        bool cancelled = false;
        pop.onCancel = () => cancelled = true;
        pop.No();
        Host.Step();
        Assert.True(cancelled);
        Assert.Null(UI_NoEnoughM.Instance);
    }

    [Fact]
    public void J13_NoEnoughSprit()
    {
        Shop();
        Buy("4");
        UI_NoEnoughSprit.CreateInstance();
        var pop = UI_NoEnoughSprit.Instance;
        bool paid = false;
        pop.ifPayThenDo = () => paid = true;
        Host.Step();
        Assert.Equal("10", pop.PayNumLabel.text);
        Assert.True(pop.transform.Find("NoButton").gameObject.activeSelf);
        pop.Store();
        Host.Step();
        Assert.True(paid);
        // Product 4 gave 100 diamonds; paying through the popup costs the 10 shown, runs
        // ifPayThenDo and closes it.
        Assert.Equal(90, M.Dim);
        Assert.Null(UI_NoEnoughSprit.Instance);
    }

    [Fact]
    public void J14_BuyTili()
    {
        Shop();
        Tili(3);
        Buy("6", "4");
        var ui = UIBuyTili.GetOrCreateIntance();
        Host.Run(1);
        ui.Show();
        Assert.Equal("12元", ui.label_jiage.text);
        ui.Use100();
        ui.WatchVideo();
        UIAreSure.GetInstance().OnClickCancel();
        ui.WatchVideo();
        Sure();
        // Product 6 gave 3000 gold and product 4 gave 100 diamonds; these calls together leave 100
        // gold and one diamond spent and tili raised from 3 to 5.
        Assert.Equal((2900, 99, 5), (M.Gold, M.Dim, TiliManager.Instance.CurTili));
        AndroidJavaClass.AnswerNextPayPaid();
        ui.BuyForever();
        Assert.True(PlayerSystem.Instance.isWuXianTi);
        // Unlimited tili sets CurTili to 6, and Use100 then charges nothing.
        Assert.Equal(6, TiliManager.Instance.CurTili);
        ui.Use100();
        Assert.Equal((2900, 6), (M.Gold, TiliManager.Instance.CurTili));
        ui.Hide();
        Host.Run(0.2f);
        Assert.True(ui == null);
    }

    [Fact]
    public void SaveFaFangDaoJu_GrantsEachProduct()
    {
        Shop();
        Tili(0);
        var p = PlayerSystem.Instance;
        // Each tuple holds an id, its gold and diamond gain, and the ownership flags afterwards;
        // the flags accumulate, so "9" adds none and leaves "xwd".
        foreach (var (id, gold, dim, owned) in new[] { ("1", 100, 100, "x"), ("4", 0, 100, "x"), ("5", 0, 380, "x"),
            ("6", 3000, 0, "x"), ("7", 18000, 0, "x"), ("8", 8000, 60, "x"), ("2", 0, 0, "xw"), ("3", 0, 0, "xwd"), ("9", 0, 0, "xwd") })
        {
            int g = M.Gold, d = M.Dim;
            Buy(id);
            Assert.Equal((id, gold, dim, owned), (id, M.Gold - g, M.Dim - d, (p.isXinShouLiBao ? "x" : "") + (p.isWuXianTi ? "w" : "") + (p.isDoubleGold ? "d" : "")));
        }
        Assert.Equal(6, TiliManager.Instance.CurTili);
    }

    [Fact]
    public void Unpaid_LeavesWalletAsItWas()
    {
        Shop();
        foreach (var b in new[] { "DoubleGold", "A", "B", "C", "D", "E", "F", "G" }) Click(b);
        Host.Step();
        // Each pay call's product id in click order: DoubleGold is 3, and so on, so E is 1 and G
        // is 2.
        Assert.Equal("36745182", string.Concat(Calls("pay:").Select(c => c.Split(',')[1])));
        Assert.Equal((0, 0), (M.Gold, M.Dim));
        var p = PlayerSystem.Instance;
        Assert.False(p.isDoubleGold || p.isWuXianTi || p.isXinShouLiBao);
        Assert.False(PlayerPrefs.HasKey("produce3"));
    }

    [Fact]
    public void OwnedOnceProduct_RefusedThenRestoredAfterRestart()
    {
        Shop();
        AndroidJavaClass.AnswerNextPayPaid();
        Click("E");
        AndroidJavaClass.AnswerNextPayPaid();
        Click("G");
        Click("E");
        Click("G");
        Assert.Equal(2, Calls("pay:").Length);
        // E (product 1) and G (product 2) are paid once; the repeat clicks send no pay call, and
        // 100 gold and 100 diamonds come from product 1.
        Assert.Equal((100, 100), (M.Gold, M.Dim));
        Restart();
        Tili(0);
        var s = Shop();
        var p = PlayerSystem.Instance;
        Assert.True(p.isXinShouLiBao && p.isWuXianTi && !p.isDoubleGold);
        // After Restart the owned flags come back from PlayerPrefs, and unlimited tili gives
        // CurTili 6.
        Assert.Equal((100, 100, 6), (M.Gold, M.Dim, TiliManager.Instance.CurTili));
        Assert.False(s.label_XinShou.gameObject.activeSelf);
        Click("E");
        Assert.Equal(2, Calls("pay:").Length);
    }

    [Fact]
    public void ShortOfDiamonds_EachPopupOpensStore()
    {
        Shop();
        Tili(3);
        bool paid = false;
        UI_NoEnoughSprit.CreateInstance();
        var sp = UI_NoEnoughSprit.Instance;
        sp.ifPayThenDo = () => paid = true;
        Host.Step();
        sp.onPlayAD();
        Sure();
        Assert.False(sp == null);
        sp.Store();
        Assert.Equal(0, M.Dim);
        UIBuyTili.GetOrCreateIntance().WatchVideo();
        Sure();
        UI_NoEnoughM.CreateInstance();
        UI_NoEnoughM.Instance.Store();
        // Four store openings, one for each path, and ifPayThenDo never runs because no diamonds
        // were paid.
        Assert.Equal(4, Calls("SendEvent:ShopStart").Length);
        Assert.False(paid);
        Assert.Equal(3, TiliManager.Instance.CurTili);
    }

    [Fact]
    public void NoEnoughSprit_TimeGate()
    {
        Shop();
        Buy("4");
        int opened = 0;
        UI_NoEnoughSprit Open()
        {
            UI_NoEnoughSprit.CreateInstance();
            UI_NoEnoughSprit.Instance.ifPayThenDo = () => opened++;
            Host.Step();
            var pop = UI_NoEnoughSprit.Instance;
            pop.onPlayAD();
            Sure();
            Host.Step();
            return pop;
        }
        // The first ad watch runs ifPayThenDo and closes the popup; a second within the gate keeps
        // it open, hides NoButton and moves StoreButton.
        Assert.True(Open() == null);
        var second = Open();
        Assert.False(second == null);
        Assert.False(second.transform.Find("NoButton").gameObject.activeSelf);
        Assert.Equal(-57f, second.transform.Find("StoreButton").localPosition.y);
        Assert.Equal(1, opened);
        Assert.Equal(90, M.Dim);
        second.No();
        Host.Step();
        // three hours later
        PlayerPrefs.SetInt("timeDay", PlayerPrefs.GetInt("timeDay") - 4);
        // Lowering the saved timeDay value by 4 reopens the gate, so the third watch is rewarded
        // again.
        Assert.True(Open() == null);
        Assert.Equal(2, opened);
    }
}
