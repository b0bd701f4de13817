// The start: loads the level scene on the stand-in engine, as Unity would, and plays it.
using System;
using UnityEngine;

public static class Program
{
    static GameScene.Level level;

    public static int Main()
    {
        // A new player's first launch.
        PlayerPrefs.DeleteAll();
        // A fixed seed makes each run's random choices repeat.
        UnityEngine.Random.InitState(2);
        Host.NewScene("Main_level");
        // Prefabs are registered before the level is built and activated, so scripts that load
        // them in Awake or Start find them.
        GameScene.RegisterPrefabs();
        level = GameScene.BuildLevel();
        level.Activate();
        Host.Run(0.5f);
        Show("1 start");

        var before = PlayerSystem.Instance.moneySys.Gold;
        // Clicks product A's buy button by sending OnClick to the object at store/A/BG; the Step
        // then lets the purchase settle before gold is read again.
        level.store.transform.Find("A/BG").gameObject.SendMessage("OnClick");
        Host.Step();
        Console.WriteLine("2 buy product 6: SDK calls [" + string.Join(" ", AndroidJavaClass.Calls) + "], gold " + before + " -> " + PlayerSystem.Instance.moneySys.Gold);

        UI_QuestMissionManager.ShowQuestPanel(level.uiRoot.transform);
        Host.Run(0.5f);
        Console.WriteLine("3 quests:");
        ShowMissions();

        // The battle screen takes the quest panel's place; the level's end screen shows it again.
        UI_QuestMissionManager.Instance.gameObject.SetActive(false);
        // A mouse press held across one step, then released, is what starts the battle here.
        Host.MouseDown(0);
        Host.Step();
        Host.MouseUp(0);
        Console.WriteLine("4 battle started: state " + (LevelManager.State)level.levelManager.gameState + ", stamina " + TiliManager.Instance.CurTili);
        var rock = level.rock;
        // Three hits match the rock's maxHitNum of 3, with a Step after each so the hit is
        // handled.
        for (int i = 0; i < 3; i++)
        {
            level.Hit(rock);
            Host.Step();
        }
        // rock == null uses Unity's overloaded equality, which is true once the object is
        // destroyed.
        Console.WriteLine("  LockRock hit 3 times: " + (rock == null ? "broken" : "standing") + ", sprites " + Data_RecordLevel.Instance.curGetSpriteNum + ", gold this run " + Data_RecordLevel.Instance.curGetGoldNum);
        // Climbs 0.2 units per step until the game state leaves Playing.
        while (level.levelManager.gameState == (int)LevelManager.State.Playing)
        {
            level.Climb(0.2f);
            Host.Step();
        }

        Show("5 level complete, run meter " + (int)level.levelManager.runMeter);
        // The panel is switched to gameEnd mode before it is shown again, so it shows the
        // end-of-run view.
        UI_QuestMissionManager.Instance.GetComponent<SetQuestsChildrenActive>().use = SetQuestsChildrenActive.Enum_Use.gameEnd;
        UI_QuestMissionManager.ShowQuestPanel(level.uiRoot.transform);
        Host.Run(4f);
        ShowMissions();
        // Each claim costs 2 diamonds; the player has none and the store can't sell any here (the
        // SDK stand-in answers unpaid), so the store opens and the missions stay unclaimed.
        for (int i = 0; i < 3; i++)
        {
            // The first claim gets 0.1 s to appear and the later ones 2 s each.
            Host.Run(i == 0 ? 0.1f : 2f);
            var sure = UIAreSure.GetInstance();
            if (sure != null)
            {
                Console.WriteLine("  claim: " + sure.info.text);
                sure.OnClickOK();
                Console.WriteLine("  short of diamonds, store open: " + level.store.isShow);
            }
        }
        Host.Run(1.5f);
        Show("  after claims");
        ShowMissions();
        return 0;
    }

    static void Show(string step)
    {
        var m = PlayerSystem.Instance.moneySys;
        var s = level.store;
        // Stamina prints "-" when no TiliManager exists.
        Console.WriteLine(string.Format("{0}: gold {1}, diamonds {2}, stamina {3}, store prices {4} {5} {6} {7} {8}",
            step, m.Gold, m.Dim, TiliManager.Instance == null ? "-" : TiliManager.Instance.CurTili.ToString(),
            s.label_double.text, s.label_gold1.text, s.label_gold2.text, s.label_dim1.text, s.label_dim2.text));
    }

    static void ShowMissions()
    {
        // GetComponentsInChildren without includeInactive returns only active rows.
        foreach (var row in level.uiRoot.GetComponentsInChildren<UI_Quest_Mission>())
        {
            Console.WriteLine(string.Format("  [{0}] {1}  {2}  reward {3}x{4}",
                row.index, row.label_missiontip.text, row.bar.label_tip.text,
                row.normalReward.label_num.text, row.normalReward.sprite_icon.spriteName));
        }
    }
}
