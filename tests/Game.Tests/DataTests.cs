/*
 * Checks the game's data layer through Data_Util and the systems it feeds: table rows built as
 * subclasses chosen by id or id prefix, lookups cached until the level cache is cleaned, reward
 * strings paid into the wallet, capsule prizes and their weights, endless missions, saved records
 * and attribute upgrades. Persistence is checked by writing through PlayerPrefs and reading back
 * with a fresh instance, as a restarted game would. Wallet, Gui and Shown set up the store object,
 * drive the stubbed GUI one frame at a time and read a debug screen's private field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    /// <summary>
    /// The wallet, with the store's AD object started so that a test can buy.
    /// </summary>
    static MoneySystem Wallet()
    {
        GameScene.Node("AD").AddComponent<AD>().gameObject.SetActive(true);
        // Runs 0.2 seconds of frames so the new AD component's frame callbacks have run before the
        // wallet is handed out.
        Host.Run(0.2f);
        return PlayerSystem.Instance.moneySys;
    }

    static void Gui(params string[] clicks)
    {
        // Each click is queued before the single step, so GUILayout.Button can consume it while
        // that frame draws; a label no button draws stays queued.
        foreach (var c in clicks) Host.Click(c);
        Host.Step();
    }

    /// <summary>
    /// Reads the private character field by reflection; if the field is renamed, GetField returns
    /// null and this throws instead of failing an assertion.
    /// </summary>
    static Data_Character Shown(testload t) =>
        (Data_Character)typeof(testload).GetField("character", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t);

    [Fact]
    public void J1_TableLookups()
    {
        var level = Data_Util.GetLevelData("L1");
        Assert.Equal("L1", level.id);
        // A second lookup of the same id must return the very same object, which shows level rows
        // are cached.
        Assert.Same(level, Data_Util.GetLevelData("L1"));
        // Character id 4 is built as the copy subclass with its own copy attributes, while id 1
        // stays a plain Data_Character.
        var copy = Assert.IsType<Data_CharacterCopy>(Data_Util.GetCharacter("4"));
        Assert.Equal(3, copy.copyAtt.maxHP);
        Assert.IsType<Data_Character>(Data_Util.GetCharacter("1"));
        // A reward string is type and count split by a semicolon; the type may be a word or a
        // number, and 2 gives diamonds.
        var gold = Data_Util.GetReward("gold;100");
        Assert.IsType<Data_Reward_Gold>(gold);
        Assert.Equal(100, gold.num);
        Assert.IsType<Data_Reward_Dim>(Data_Util.GetReward("2;5"));
        var prize = Data_Util.GetNiudan("101");
        Assert.Equal(10, prize.num);
        Assert.True(prize.gaoji);
        Assert.Equal(2, Data_Util.GetRide("2").bugType);
        Assert.Equal("2;5", Data_Util.GetEgg("2").reward);
        Assert.Equal(new[] { "1001", "2001", "3001", "4001", "5001" }, Data_Util.ChengJiuIDs);
        Assert.Equal(new[] { "start", "fallrock", "lockrock", "end" }, Data_Util.GetLuDatas().datas[1].pieces);
        Assert.Equal(0.5f, Data_Util.GetWJData().stoneDens);
    }

    [Fact]
    public void Lookups_SubclassByIdPrefix()
    {
        Assert.IsType<Data_StarCond_NitKilled>(Data_Util.GetStarCond("1001"));
        Assert.IsType<Data_StarCond_NoDamage>(Data_Util.GetStarCond("4001"));
        Assert.IsType<Data_StarCond_CollectEnergy>(Data_Util.GetStarCond("7001"));
        Assert.Equal("L3", Assert.IsType<Data_LockCond_CommonLevel>(Data_Util.GetLockCond("2001")).levelID);
        Assert.IsType<Data_LockCond_GetEndlessSprite>(Data_Util.GetLockCond("7001"));
        Assert.Null(Data_Util.GetLockCond("0"));
        var cj = Assert.IsType<Data_chengjiu_GoldFlyMaster>(Data_Util.GetChengjiu("2001"));
        Assert.Equal(5000, cj.param);
        Assert.Equal("chengjiu_2001", cj.GetSaveKey());
        Assert.IsType<Data_chengjiu_MysteryGodenEgg>(Data_Util.GetChengjiu("5001"));
        Assert.Null(Data_Util.GetChengjiu("9001"));
    }

    [Fact]
    public void Lookups_CachedUntilLevelCacheCleaned()
    {
        var l1 = Data_Util.GetLevelData("L1");
        var hero = Data_Util.GetCharacter("1");
        l1.Finish();
        l1.Finish();
        // Changing the saved level after the first lookup must not reach the cached character,
        // which keeps lv 1.
        PlayerPrefs.SetInt("Data_Character1lv", 4);
        Assert.Same(hero, Data_Util.GetCharacter("1"));
        Assert.Equal(1, hero.lv);
        Assert.Same(Data_Util.GetStarCond("2001"), Data_Util.GetStarCond("2001"));
        // Only after this clean does a lookup build a new level object, and it reads back the two
        // finishes made above.
        Data_Util.CleanLevelDataCatch();
        var again = Data_Util.GetLevelData("L1");
        Assert.NotSame(l1, again);
        Assert.Equal((2, 2), (again.FinishCount, again.MaxFinishNum));
    }

    [Fact]
    public void Rewards_FormatsPayIntoWallet()
    {
        var wallet = Wallet();
        foreach (var r in new[] { "1;100", "gold;50", "diamond;3", "2;5" }) Data_Util.GetReward(r).GetReward();
        // Worked totals: gold 100 + 50 = 150 and diamonds 3 + 5 = 8, so numeric type 1 means gold
        // and 2 means diamonds.
        Assert.Equal((150, 8), (wallet.Gold, wallet.Dim));
        // A colon instead of a semicolon, a third field, or an unknown type code 3 each give null,
        // not an exception.
        Assert.Null(Data_Util.GetReward("gold:100"));
        Assert.Null(Data_Util.GetReward("gold;1;2"));
        Assert.Null(Data_Util.GetReward("3;5"));
    }

    [Fact]
    public void StarTotal_SumsBestFinishesAtMostOncePerSecond()
    {
        var l1 = Data_Util.GetLevelData("L1");
        for (int i = 0; i < 4; i++) l1.Finish();
        Data_Util.GetLevelData("L19").Finish();
        Assert.Equal(4, Data_Util.GetTotalStarNum());
        Data_Util.GetLevelData("L10").Finish();
        // Finishing L10 at once leaves the total at 4 because it is recomputed at most once per
        // second; after 1.1 seconds of frames the new finish counts and it rises to 5.
        Assert.Equal(4, Data_Util.GetTotalStarNum());
        Host.Run(1.1f);
        Assert.Equal(5, Data_Util.GetTotalStarNum());
    }

    [Fact]
    public void J2_CapsulePrizes()
    {
        var wallet = Wallet();
        // Each of the six prize rows is claimed once, so the asserted figures are the sums over
        // the whole table.
        foreach (var id in Data_Util.GetNiudanIDs()) Data_Util.GetNiudan(id).AddReward();
        var items = PlayerSystem.Instance.itemSys;
        Assert.Equal((500, 10, 5), (wallet.Gold, wallet.Dim, wallet.GetMoney(MoneySystem.MoneyType.CaoMei)));
        Assert.Equal((2, 2, 1), (items.BugNum, items.BeeNum, items.HealNum));
    }

    [Fact]
    public void Niudan_ListsAndCumulativeWeights()
    {
        Assert.Equal(new[] { "100", "101", "102", "110", "111", "113" }, Data_Util.GetNiudanIDs());
        Assert.Equal(new[] { "101", "111", "113" }, Data_Util.GetGaoNiudanIDs());
        Assert.Equal(new[] { "100", "102", "110" }, Data_Util.GetDiNiudanIDs());
        // These are running sums, so the row weights are 30, 10, 20, 15, 10, 5; the high list 101,
        // 111, 113 takes 10, 10, 5 (running 10, 20, 25) and the low list 100, 102, 110 takes 30,
        // 20, 15 (running 30, 50, 65).
        Assert.Equal(new[] { 30, 40, 60, 75, 85, 90 }, Data_Util.GetNiudan_quanzhong());
        Assert.Equal(new[] { 10, 20, 25 }, Data_Util.GetGaoNiudan_quanzhong());
        Assert.Equal(new[] { 30, 50, 65 }, Data_Util.GetDiNiudan_quanzhong());
        // Repeating the call must give the same sums and the id list must stay at six, so a second
        // call cannot add onto the first.
        Assert.Equal(new[] { 30, 50, 65 }, Data_Util.GetDiNiudan_quanzhong());
        Assert.Equal(6, Data_Util.GetNiudanIDs().Length);
    }

    [Fact]
    public void Niudan_UnlockedBehindFinishedLevel()
    {
        Data_niudan caomei = Data_Util.GetNiudan("102"), heal = Data_Util.GetNiudan("113");
        Assert.True(Data_Util.GetNiudan("100").IsUnlocked());
        Assert.False(caomei.IsUnlocked());
        Data_Util.GetLevelData("L2").Finish();
        // The level cache is cleaned after L2 before prize 102 is checked, while after L3 prize
        // 113 is checked without a clean.
        Data_Util.CleanLevelDataCatch();
        Assert.True(caomei.IsUnlocked());
        Assert.False(heal.IsUnlocked());
        Data_Util.GetLevelData("L3").Finish();
        Assert.True(heal.IsUnlocked());
        Assert.False(Data_Util.GetNiudan("111").IsUnlocked());
    }

    [Fact]
    public void J3_EndlessMissions()
    {
        var run = Assert.IsType<Data_QuestMission_RunMeter>(Data_Util.GerEndlessMission("2002"));
        Assert.Equal(500, run.GetNum());
        Assert.Equal(3, Assert.IsType<Data_Reward_Dim>(run.reward).num);
        Assert.Same(run, Data_Util.GerEndlessMission("2002"));
        // A random mission of difficulty 2 carries difficultStr "2"; difficulty 5 has no rows, so
        // null comes back.
        Assert.Equal("2", Data_Util.GetRandomDataQuestMission(2).difficultStr);
        Assert.Null(Data_Util.GetRandomDataQuestMission(5));
        Assert.NotNull(Data_Util.GetRandomEndlessMission());
    }

    [Fact]
    public void Missions_EveryRowDrawnAsItsPrefixType()
    {
        var types = new Dictionary<string, Type>
        {
            ["10"] = typeof(Data_QuestMission_CollectGold), ["20"] = typeof(Data_QuestMission_RunMeter),
            ["30"] = typeof(Data_QuestMission_BreakNits), ["40"] = typeof(Data_QuestMission_CollectSprite),
            ["50"] = typeof(Data_QuestMission_NoHarm), ["60"] = typeof(Data_QuestMission_RideBugNum),
            ["70"] = typeof(Data_QuestMission_BreakStone), ["80"] = typeof(Data_QuestMission_RideZhiliaoNum),
            ["90"] = typeof(Data_QuestMission_RideBeeNum),
        };
        var seen = new HashSet<string>();
        // 300 draws are enough to expect every one of the 11 mission rows; each must be the type
        // keyed by the first two characters of its id.
        for (int i = 0; i < 300; i++)
        {
            var m = Data_Util.GetRandomEndlessMission();
            Assert.IsType(types[m.id.Substring(0, 2)], m);
            seen.Add(m.id);
        }
        Assert.Equal(11, seen.Count);
        Assert.IsType<Data_QuestMission_NoHarm>(Data_Util.GerEndlessMission("5001"));
        Assert.Null(Data_Util.GerEndlessMission("9001"));
    }

    [Fact]
    public void Missions_DifficultyIdLists()
    {
        Assert.Equal("1002,2002,5001,6001", Data_Util.GetDiffcyltLevelStringID("2"));
        string easy = Data_Util.GetDiffcyltLevelStringID("1");
        Assert.Equal("1001,2001,3001,4001", easy);
        Assert.True(Data_Util.IsDiffcyltLevelStringID("3001", easy));
        // Ids are matched as whole comma-separated items, so "1" does not match inside "10,11".
        Assert.False(Data_Util.IsDiffcyltLevelStringID("1", "10,11"));
        // Removing "5" from "5,57,7" leaves "57,7": the item equal to 5 goes and 57 is kept.
        Assert.Equal("57,7", Data_Util.SaveDiffcyltLevelStringID("5", "5,57,7"));
        // The leading space in " 1001" must not survive, since the saved list reads "1001,3001".
        Data_Util.SetDiffcyltQuestMissionStringID(" 1001", "1");
        Data_Util.SetDiffcyltQuestMissionStringID("3001", "1");
        Assert.Equal("1001,3001", PlayerPrefs.GetString("CODiffcylt1"));
        // The plain CODiffcylt key holds the name of the key whose list was last written.
        Assert.Equal("CODiffcylt1", PlayerPrefs.GetString("CODiffcylt"));
        Assert.True(Data_Util.IsDiffcyltQuestMissionID("3001", "1"));
        Assert.False(Data_Util.IsDiffcyltQuestMissionID("3001", "2"));
    }

    [Fact]
    public void J4_Records()
    {
        var r = Data_record.Instance;
        r.BestRunMeterClassic = 120;
        // A lower run does not replace the best, and the restarted record below keeps 120 when
        // given 100.
        r.BestRunMeterClassic = 80;
        Assert.Equal(120, r.BestRunMeterClassic);
        var restarted = new Data_record();
        restarted.BestRunMeterClassic = 100;
        Assert.Equal(120, restarted.BestRunMeterClassic);
        // Only the write that raised the best was reported to the leaderboard; the 80 and 100
        // writes sent nothing.
        Assert.Equal(new[] { "maxscore:120" }, Social.Reports);
    }

    [Fact]
    public void Records_ReadBackAfterRestart()
    {
        var r = Data_record.Instance;
        r.BestRunMeterOutlast = 70;
        r.BestRunMeterOutlast = 60;
        r.UpdateSpriteInLevel(5);
        r.UpdateSpriteInLevel(3);
        r.AddSprite(4);
        r.AddSprite(2);
        r.HasTipClassicOpenMainlevel = true;
        r.HasTipOutlastOpenLevelEnd = true;
        var t = new DateTime(2024, 5, 6, 7, 8, 9);
        r.LastADEggTime = t;
        r.ADEggTimes = 2;
        r.niudanstr = "101,113";
        StartLevel();
        // Switching the running level to endless makes the next sprite update land in
        // endless_sprite rather than singlelevel_sprite.
        LevelManager.Instance.levelType = LevelType.endless;
        r.UpdateSpriteInLevel(7);
        var b = new Data_record();
        // Worked values: outlast keeps 70 over 60, single level keeps 5 over 3, endless holds 7,
        // and all_sprite is 4 + 2 = 6 from the two AddSprite calls.
        Assert.Equal((70, 5, 7, 6), (b.BestRunMeterOutlast, b.singlelevel_sprite, b.endless_sprite, b.all_sprite));
        // The classic level-end tip was never set, so it must read back false.
        Assert.Equal((true, true, false), (b.HasTipClassicOpenMainlevel, b.HasTipOutlastOpenLevelEnd, b.HasTipClassicOpenLevelEnd));
        Assert.Equal((t, 2, "101,113"), (b.LastADEggTime, b.ADEggTimes, b.niudanstr));
    }

    [Fact]
    public void J5_AttributeUpgrades()
    {
        var wallet = Wallet();
        var att = PlayerSystem.Instance.attributeSys;
        Buy("6");
        att.Lvup_hp();
        att.Lvup_range();
        // After buying product 6 and two upgrades, one maxHP level and one range level, exactly
        // 1000 gold is left.
        Assert.Equal((2, 1, 1000), (att.maxHP_lv, att.range_lv, wallet.Gold));
        att.SaveData();
        var loaded = new AttributeSystem();
        // A new AttributeSystem only sees the saved levels after LoadData, so SaveData must come
        // first.
        loaded.LoadData();
        Assert.Equal(2, loaded.getMaxHP());
    }

    [Fact]
    public void Attributes_TopTierPricesThenCapAtFive()
    {
        var wallet = Wallet();
        var att = PlayerSystem.Instance.attributeSys;
        att.maxHP_lv = att.range_lv = att.chongpo_lv = 4;
        // Five purchases of product 7 give the 5 × 18000 gold used in the expected balance.
        Buy("7", "7", "7", "7", "7");
        for (int i = 0; i < 2; i++)
        {
            att.Lvup_hp();
            att.Lvup_range();
            att.Lvup_chongpo();
            Assert.Equal((5, 5, 5), (att.maxHP_lv, att.range_lv, att.chongpo_lv));
            // The first pass pays 15000, 10000 and 16000 to lift each attribute from 4 to 5,
            // leaving 90000 − 41000 = 49000; the second pass must change neither levels nor gold,
            // since 5 is the cap.
            Assert.Equal(5 * 18000 - (15000 + 10000 + 16000), wallet.Gold);
        }
    }

    [Fact]
    public void J6_DebugScreens()
    {
        PlayerPrefs.SetInt("Data_Character2lv", 3);
        var load = new GameObject("testload").AddComponent<testload>();
        // The queued text is returned by the next TextField draw, so the debug screen works on
        // character 2, whose saved level was set to 3 above.
        Host.Type("2");
        Gui("create character");
        Gui("save character");
        var made = Shown(load);
        Gui("load character");
        var back = Shown(load);
        Assert.NotSame(made, back);
        // The reloaded character must be a new object that matches the created one field by field
        // and takes lv 3 from the saved pref.
        Assert.Equal((made.id, made.name, made.enegry, made.hitRockNum, 3), (back.id, back.name, back.enegry, back.hitRockNum, back.lv));

        var rec = new GameObject("testrecord2");
        rec.AddComponent<testrecord2>();
        Gui("load");
        Gui("set");
        Gui("save");
        Assert.Equal(new[] { 1, 2, 3 }, Data_Record2.Load().jiangliguan_endless);
        // The first screen is turned off so it draws no buttons, and the restarted one alone loads
        // the saved lists and logs them.
        rec.SetActive(false);
        new GameObject("restarted").AddComponent<testrecord2>();
        var console = Console.Out;
        var log = new System.IO.StringWriter();
        // Debug.Log in the stub writes to Console.Out, so swapping the writer captures the logged
        // values; the real writer is restored before the assertion.
        Console.SetOut(log);
        Gui("load", "log");
        Console.SetOut(console);
        // Carriage returns are stripped so the check holds whatever line ending the platform
        // writes.
        Assert.Equal("1\n2\n3\n", log.ToString().Replace("\r", ""));
    }
}
