/*
 * Exercises the quest panel, random missions, revival, camera shake and stamina through the
 * GameTest harness. It drives the scene with Host.Run and Host.Step, then reads results back from
 * singletons, UI rows and PlayerPrefs. Small helpers at the top fetch the money system, the
 * mission list and the panel rows, confirm the current UIAreSure dialog, simulate a finished run
 * and kill the player. Several tests seed PlayerPrefs before StartLevel or CreateInstance so the
 * managers load a known state, then call Restart and CreateInstance again to check what was
 * persisted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    static MoneySystem Money => PlayerSystem.Instance.moneySys;
    /// <summary>
    /// Live list of current missions; the tests treat it as three slots in panel order, so rows[i]
    /// shows Missions[i].
    /// </summary>
    static List<Data_QuestMission> Missions => RandomMissionManager.Instance.endlessMissionDatas;

    static UI_Quest_Mission[] Rows(GameScene.Level l) => l.uiRoot.GetComponentsInChildren<UI_Quest_Mission>();
    static void OK() => UIAreSure.GetInstance().OnClickOK();

    /// <summary>
    /// Simulates the end of one run: a fresh Data_RecordLevel gets the gold and meters and is
    /// marked over, and CheckMissions then folds those numbers into mission progress.
    /// </summary>
    static void Run(int gold, float meter)
    {
        Data_RecordLevel.CreateInstance();
        Data_RecordLevel.Instance.curGetGoldNum = gold;
        Data_RecordLevel.Instance.runMeter = meter;
        Data_RecordLevel.Instance.isOver = true;
        RandomMissionManager.Instance.CheckMissions();
    }

    /// <summary>
    /// Deals 1000 damage and advances one frame, so death handling (revival prompt or game over)
    /// has run before the caller asserts.
    /// </summary>
    static Me Kill(GameScene.Level l)
    {
        var me = l.me.GetComponent<Me>();
        me.AddHP(-1000, 14);
        Host.Step();
        return me;
    }

    [Fact]
    public void J15_QuestPanel()
    {
        var l = StartLevel();
        // A null parent must not create the panel, so Instance stays null.
        UI_QuestMissionManager.ShowQuestPanel(null);
        Assert.Null(UI_QuestMissionManager.Instance);
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform);
        Host.Run(0.5f);
        var rows = Rows(l);
        Assert.Equal(3, rows.Length);
        for (int i = 0; i < 3; i++)
        {
            var m = Missions[i];
            Assert.Equal(Localization.Get(m.Des), rows[i].label_missiontip.text);
            Assert.Equal(m.reward.num.ToString(), rows[i].normalReward.label_num.text);
        }
        // The first mission starts with no progress, so its bar reads 0 over its target.
        Assert.Equal("0/" + Missions[0].GetNum(), rows[0].bar.label_tip.text);

        // The asserted 98 is the balance left after Buy("4") and one confirmed reset; the new id
        // is also written first in the comma-separated PlayerPrefs entry.
        Buy("4");
        var old = Missions[0].id;
        rows[0].ResetMission(false);
        OK();
        Host.Run(0.3f);
        Assert.Equal(98, Money.Dim);
        Assert.NotEqual(old, Missions[0].id);
        Assert.StartsWith(Missions[0].id + ",", PlayerPrefs.GetString("RandomMissionManager"));
        Assert.Equal(Localization.Get(Missions[0].Des), rows[0].label_missiontip.text);
    }

    [Fact]
    public void LevelEnd_ClaimsFinishedMissionsInTurn_BarCountsUp()
    {
        // Slot order is 2001, 3001, 1001, and 1001 is preloaded with 200 progress; the assertions
        // below expect 2001 and 1001 to be claimed at level end while 3001 stays.
        PlayerPrefs.SetString("RandomMissionManager", "2001,3001,1001");
        PlayerPrefs.SetInt("1001", 200);
        var l = StartLevel();
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform);
        Host.Run(0.3f);
        var panel = UI_QuestMissionManager.Instance.gameObject;
        // The panel is hidden during play and reopened in gameEnd mode once the level leaves
        // Playing.
        panel.SetActive(false);
        Tap();
        while (l.levelManager.gameState == (int)LevelManager.State.Playing) { l.Climb(0.5f); Host.Step(); }
        panel.GetComponent<SetQuestsChildrenActive>().use = SetQuestsChildrenActive.Enum_Use.gameEnd;
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform);
        var bar = Rows(l)[0].bar.label_tip;
        // The bar animates: after 0.7 s it shows a count strictly between 0 and 100, and after 1.3
        // s in all it reads 100/100.
        Host.Run(0.7f);
        Assert.InRange(int.Parse(bar.text.Split('/')[0]), 1, 99);
        Host.Run(0.6f);
        Assert.Equal("100/100", bar.text);
        int gold = Money.Gold;
        // Confirming the first reward adds 100 gold and replaces slot 0; the next dialog only
        // appears after a delay, hence the null check and the two-second run.
        Buy("4");
        OK();
        Assert.Equal(gold + 100, Money.Gold);
        Assert.NotEqual("2001", Missions[0].id);
        Assert.Null(UIAreSure.GetInstance());
        Host.Run(2f);
        OK();
        Assert.Equal(gold + 200, Money.Gold);
        Assert.Equal(96, Money.Dim);
        Assert.Equal("3001", Missions[1].id);
        Assert.NotEqual("1001", Missions[2].id);
    }

    [Fact]
    public void Missions_KeepSlotsAndProgressAcrossRestart_FinishAtTarget()
    {
        PlayerPrefs.SetString("RandomMissionManager", "1001,2001,3001");
        // Mission 1001 starts at 150 and gold adds up across runs (150 + 49 + 0 = 199), while slot
        // 1 reads 80 after runs of 80 and 50, so it keeps the larger run rather than a sum.
        PlayerPrefs.SetInt("1001", 150);
        RandomMissionManager.CreateInstance();
        Run(49, 80);
        Run(0, 50);
        Restart();
        RandomMissionManager.CreateInstance();
        Assert.Equal(new[] { "1001", "2001", "3001" }, Missions.Select(m => m.id));
        Assert.Equal(199, Missions[0].GetCur());
        Assert.False(Missions[0].CanFinish());
        Assert.Equal(80, Missions[1].GetCur());
        // One more gold brings 1001 to 200 and makes it finishable; LastCur still reports 199, the
        // value before this run.
        Run(1, 0);
        Assert.True(Missions[0].CanFinish());
        Assert.Equal(199, Missions[0].LastCur());
        // Console output is captured so the ten free resets of slot 2 can be checked for ERROR
        // lines; afterwards the three ids must still be distinct and must survive a restart.
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        for (int i = 0; i < 10; i++) RandomMissionManager.Instance.ResetMission(false, 2);
        var ids = Missions.Select(m => m.id).ToArray();
        Assert.Equal(3, ids.Distinct().Count());
        Restart();
        RandomMissionManager.CreateInstance();
        Assert.Equal(ids, Missions.Select(m => m.id));
        Assert.DoesNotContain("ERROR", log.ToString());
    }

    [Fact]
    public void ShortOfMoney_OpensStoreOrNoEnoughM()
    {
        var l = StartLevel();
        l.levelGo.AddComponent<RebornManager>();
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform);
        Host.Run(0.5f);
        // With nothing bought the reset cannot be paid: the mission stays and the store plays its
        // buyIn animation.
        var id = Missions[1].id;
        Rows(l)[1].ResetMission(false);
        OK();
        Assert.Equal(id, Missions[1].id);
        Assert.True(l.store.GetComponent<Animation>().IsPlaying("buyIn"));

        Kill(l);
        // Paying for revival without funds closes the prompt and opens UI_NoEnoughM; declining
        // that dialog ends the level.
        UIReborn.Instance.OnClickPay();
        Host.Step();
        Assert.Null(UIReborn.Instance);
        UI_NoEnoughM.Instance.No();
        Assert.Equal((int)LevelManager.State.GameOver, l.levelManager.gameState);
    }

    [Fact]
    public void QuestPanel_Achievements()
    {
        var l = StartLevel();
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform);
        // The second call, with true, switches the panel to achievement rows; sending Refresh and
        // stepping builds them in Data_Util.ChengJiuIDs order.
        UI_QuestMissionManager.ShowQuestPanel(l.uiRoot.transform, true);
        UI_QuestMissionManager.Instance.SendMessage("Refresh");
        Host.Step();
        var rows = l.uiRoot.GetComponentsInChildren<UI_Quest_chengjiu>();
        Assert.Equal(Data_Util.ChengJiuIDs, rows.Select(r => r.id));
        Assert.Equal("任务大师:完成10个任务", rows[0].GetComponent<UI_Quest_Mission>().label_missiontip.text);
        // The level must still complete normally while this panel is shown.
        Tap();
        while (l.levelManager.gameState == (int)LevelManager.State.Playing) { l.Climb(0.5f); Host.Step(); }
        Host.Run(6f);
        Assert.Equal((int)LevelManager.State.LevelComplete, l.levelManager.gameState);
    }

    [Fact]
    public void J16_Revive()
    {
        var l = StartLevel();
        l.levelGo.AddComponent<RebornManager>();
        Buy("6");
        var me = Kill(l);
        // After Buy("6") the prompt asks 500 and offers the ad; paying leaves 2500 gold and
        // restores full HP.
        Assert.Equal("500", UIReborn.Instance.label_cost.text);
        Assert.True(UIReborn.Instance.go_ad.activeSelf);
        UIReborn.Instance.OnClickPay();
        Host.Step();
        Assert.Null(UIReborn.Instance);
        Assert.Equal(2500, Money.Gold);
        Assert.False(me.isDead);
        Assert.Equal(PlayerSystem.Instance.attributeSys.getMaxHP(), me.hp);
        // A second death gets no prompt and goes straight to GameOver.
        Kill(l);
        Assert.Null(UIReborn.Instance);
        Assert.Equal((int)LevelManager.State.GameOver, l.levelManager.gameState);
    }

    [Fact]
    public void Revive_ByAdForThreeDiamondsOnce()
    {
        var l = StartLevel();
        var rm = l.levelGo.AddComponent<RebornManager>();
        Buy("4");
        var me = Kill(l);
        // The ad route goes through a confirm dialog and leaves Money.Dim at 97; a later
        // CheckReborn hides the ad button, so this route is not offered again.
        UIReborn.Instance.OnClickAD();
        OK();
        Assert.False(me.isDead);
        Assert.Equal(97, Money.Dim);
        rm.CheckReborn();
        Assert.False(UIReborn.Instance.go_ad.activeSelf);
    }

    [Fact]
    public void J17_CameraShake()
    {
        var go = GameScene.Node("cam");
        var tp = go.AddComponent<TweenPosition>();
        // The tween reaches x = 10 within 1.2 s; the CameraShake notification must then move the
        // node back, so that half a second later x lies between 4 and 6.
        tp.to = new Vector3(10, 0, 0);
        go.AddComponent<UI_CameraShake>();
        go.SetActive(true);
        Host.Run(1.2f);
        Assert.Equal(10, go.transform.localPosition.x);
        NotificationCenter.Instance.PostNotification(null, "CameraShake");
        Host.Run(0.5f);
        Assert.InRange(go.transform.localPosition.x, 4, 6);
    }

    /// <summary>
    /// Counts the stamina sprites under l.tili that are both enabled and pure white.
    /// </summary>
    static int Lit(GameScene.Level l) => l.tili.GetComponentsInChildren<SpriteRenderer>().Count(s => s.enabled && s.color == Color.white);

    [Fact]
    public void J18_StaminaEggs()
    {
        // Three stamina, last changed 35 s ago: with a 100 s period about 100 − 35 − 2.5 ≈ 62 s
        // remain after the run, so the timer shows 1 minute and 01 to 05 seconds.
        PlayerPrefs.SetInt("TiliManager_tili", 3);
        PlayerPrefs.SetString("TiliManager_time", DateTime.Now.AddSeconds(-35).Ticks.ToString());
        var l = StartLevel();
        var t = GameScene.Node("timer");
        var ui = t.AddComponent<UIeggTime>();
        ui.label_fen = GameScene.Label(t, "fen");
        ui.label_miao = GameScene.Label(t, "miao");
        t.SetActive(true);
        Assert.Equal(3, Lit(l));
        Host.Run(2.5f);
        // After the run two sprites are lit and exactly one outEgg animation exists; after Tap
        // CurTili is 2, and Buy("2") lights six.
        Assert.Equal(2, Lit(l));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Animation>(), a => a.name.StartsWith("outEgg"));
        Assert.Equal("1", ui.label_fen.text);
        Assert.Matches("^0[1-5]$", ui.label_miao.text);
        Tap();
        Assert.Equal(2, TiliManager.Instance.CurTili);
        Buy("2");
        Host.Step();
        Assert.Equal(6, Lit(l));
    }

    [Fact]
    public void Stamina_RecoversEvery100sUpTo6AcrossRestart()
    {
        PlayerPrefs.SetInt("TiliManager_tili", 2);
        // 250 s at 100 s per point adds two (2 → 4) and is 50 s into the next point, so about 50 s
        // remain, less test time.
        PlayerPrefs.SetString("TiliManager_time", DateTime.Now.AddSeconds(-250).Ticks.ToString());
        TiliManager.CreateInstance();
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.InRange(TiliManager.Instance.recoveryRemainTime, 45, 50);
        Restart();
        TiliManager.CreateInstance();
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Restart();
        // 1000 s would add ten points, but stamina stops at 6 and the countdown reads 0 when full.
        PlayerPrefs.SetString("TiliManager_time", DateTime.Now.AddSeconds(-1000).Ticks.ToString());
        TiliManager.CreateInstance();
        Assert.Equal(6, TiliManager.Instance.CurTili);
        Assert.Equal(0, TiliManager.Instance.recoveryRemainTime);
    }
}
