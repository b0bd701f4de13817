// The host's part that Unity's editor plays: the scene objects and the prefabs that
// Resources.Load asks for, composed in code with just the children and fields the scripts use.
// Scene roots are built inactive and switched on at the end, so fields are set before Awake,
// as a loaded scene has them.
using System;
using UnityEngine;

public static class GameScene
{
    /// <summary>
    /// Makes one GameObject at local height y. With no parent it is a scene root and starts
    /// inactive, so its components get their fields before Awake runs. With a parent it is attached
    /// beneath it, and it stays asleep until that root is switched on. For example, Node("End",
    /// levelGo, 200) sits 200 units above the Level root.
    /// </summary>
    public static GameObject Node(string name, GameObject parent = null, float y = 0)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
        }
        else
        {
            // The object is parented before localPosition is set, so y is measured from the parent
            // and not from the world origin.
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(0, y, 0);
        return go;
    }

    /// <summary>
    /// With a name, the component goes on a new child of that name; with a null name, it goes on
    /// the parent itself.
    /// </summary>
    public static T Add<T>(GameObject parent, string name = null) where T : Component
    {
        return (name == null ? parent : Node(name, parent)).AddComponent<T>();
    }

    /// <summary>
    /// Adds an Animation with one empty 0.5 s clip per name, so scripts that play clips by name
    /// find them.
    /// </summary>
    public static Animation Anim(GameObject go, params string[] clips)
    {
        var anim = go.AddComponent<Animation>();
        foreach (var clip in clips)
        {
            // Each clip is registered under its own name, which is the key the Animation looks it
            // up by.
            anim.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
        }
        return anim;
    }

    public static UILabel Label(GameObject parent, string name)
    {
        return Add<UILabel>(parent, name);
    }

    /// <summary>
    /// Every prefab that the scripts load from Resources.
    /// </summary>
    public static void RegisterPrefabs()
    {
        // Each block builds one prefab under its Resources path and wires only the fields and
        // children that its scripts read.
        var quests = Host.Prefab("Quests", "UI/Quests");
        var manager = quests.AddComponent<UI_QuestMissionManager>();
        // The manager's playAnim is the UIPlayAnimation on the same prefab root.
        manager.playAnim = quests.AddComponent<UIPlayAnimation>();
        // The panel starts in endlessStart mode; Program switches it to gameEnd before showing the
        // panel again at the level's end.
        quests.AddComponent<SetQuestsChildrenActive>().use = SetQuestsChildrenActive.Enum_Use.endlessStart;
        Add<UIGrid>(quests, "Grid");

        // The item's path is taken from GameConfig.ui_questItemPath rather than a literal, so the
        // prefab matches the path the loader asks for.
        var item = Host.Prefab("QuestItem", GameConfig.ui_questItemPath);
        var mission = item.AddComponent<UI_Quest_Mission>();
        item.AddComponent<UI_Quest_chengjiu>();
        Anim(item, "finishM1", "finishM2");
        item.AddComponent<TweenPosition>();
        mission.collectIcon = Add<UISprite>(item, "icon");
        mission.label_missiontip = Label(item, "tip");
        // The bar carries its slider on its own object and its "num" tip label as a child.
        mission.bar = Add<UI_QuestMission_bar>(item, "bar");
        mission.bar.slider = mission.bar.gameObject.AddComponent<UISlider>();
        mission.bar.label_tip = Label(mission.bar.gameObject, "num");
        mission.go_FinishMark = Node("finish", item);
        mission.go_changeMission = Node("change", item);
        // Both reward slots are built by Reward below, each with an "icon" sprite and a "num"
        // label.
        mission.normalReward = Reward(item, "normalReward");
        mission.finishReward = Reward(item, "finishReward");

        var setUp = Host.Prefab("SetUp", "SetUp");
        var ui = setUp.AddComponent<UISetUp>();
        Anim(setUp, "UpgradeOut");
        ui.soundOn = Node("soundOn", setUp);
        ui.soundOff = Node("soundOff", setUp);
        ui.soundbutton = Node("sound", setUp);
        // The sound label is a child of the sound button, not of the panel root.
        ui.label_sound = Label(ui.soundbutton, "label");
        ui.backbutton = Node("back", setUp);
        ui.MoreButton = Node("more", setUp);
        ui.about = Node("about", setUp);
        ui.banHao = Node("banhao", setUp);

        var info = Host.Prefab("ShowInfo", "ShowInfo").AddComponent<ShowInfo>();
        info.info = Label(info.gameObject, "info");
        info.cancelBtn = Node("cancel", info.gameObject);

        Host.Prefab("NoEnoughM", "NoEnoughM").AddComponent<UI_NoEnoughM>();

        var sprit = Host.Prefab("NoEnoughSprit", "NoEnoughSprit").AddComponent<UI_NoEnoughSprit>();
        // "NoButton" and "StoreButton" exist only as named children; no field holds them, and
        // StoreButton sits 20 units lower.
        Node("NoButton", sprit.gameObject);
        Node("StoreButton", sprit.gameObject, -20);
        sprit.PayNumLabel = Label(sprit.gameObject, "paynum");
        sprit.PayNum = 10;

        var buyTili = Host.Prefab("BuyTili", "BuyTili").AddComponent<UIBuyTili>();
        // ts holds a single tweener, a TweenScale on the prefab root.
        buyTili.ts = new UITweener[] { buyTili.gameObject.AddComponent<TweenScale>() };
        buyTili.label_jiage = Label(buyTili.gameObject, "price");

        var sure = Host.Prefab("AreSure", "AreSure").AddComponent<UIAreSure>();
        sure.info = Label(sure.gameObject, "info");
        sure.cancelBtn = Node("cancel", sure.gameObject);

        var reborn = Host.Prefab("Reborn", "Reborn").AddComponent<UIReborn>();
        reborn.label_cost = Label(reborn.gameObject, "cost");
        reborn.go_ad = Node("ad", reborn.gameObject);

        // GlodEff is only a root with a child ParticleSystem named "particles".
        Add<ParticleSystem>(Host.Prefab("GlodEff", "GlodEff"), "particles");
        var goldNum = Host.Prefab("GoldNum", "GoldNum").AddComponent<GoldNum>();
        goldNum.label = Label(goldNum.gameObject, "num");
        // The golden egg loads from a nested path, and its FlyEgg distance is 3.
        Host.Prefab("goldenEgg", "3_Prop/DaoJu/goldenEgg").AddComponent<FlyEgg>().distance = 3;
    }

    /// <summary>
    /// Builds one reward slot as a child named name, with its icon sprite and count label wired in.
    /// </summary>
    static UI_Reward Reward(GameObject parent, string name)
    {
        var reward = Add<UI_Reward>(parent, name);
        reward.sprite_icon = Add<UISprite>(reward.gameObject, "icon");
        reward.label_num = Label(reward.gameObject, "num");
        return reward;
    }

    /// <summary>
    /// The level scene "Main_level" on level L1, StartGame at 0 and End at endY; Activate switches
    /// it on.
    /// </summary>
    public class Level
    {
        /// <summary>
        /// The scene roots built by BuildLevel; rock stays null when the level is built without it.
        /// </summary>
        public GameObject ad, uiRoot, grm, camGroup, gameCenter, levelGo, me, tili, rock;
        public UIStore store;
        public LevelManager levelManager;

        public void Activate()
        {
            // Each SetActive(true) wakes that root's components, so the order of this array is the
            // order their Awake runs in; null roots are skipped.
            foreach (var go in new[] { ad, uiRoot, grm, camGroup, gameCenter, levelGo, me, tili, rock })
            {
                if (go != null) go.SetActive(true);
            }
        }

        /// <summary>
        /// Moves the climber up by dy, as the physics would.
        /// </summary>
        public void Climb(float dy)
        {
            // Moves the world position directly, so GameCam's LateUpdate sees the new height on
            // the next step.
            me.transform.position += new Vector3(0, dy, 0);
        }

        public void Hit(GameObject target)
        {
            // Delivers the collision callback by message to the target's scripts, with a
            // Collision2D made from the climber.
            target.SendMessage("OnCollisionEnter2D", new Collision2D(me));
        }
    }

    /// <summary>
    /// Every root is built inactive, and nothing wakes until Activate is called. endY places the
    /// "End" marker. withRock false leaves rock null, which Activate skips.
    /// </summary>
    public static Level BuildLevel(float endY = 200, bool withRock = true)
    {
        var l = new Level();
        l.ad = Node("AD");
        l.ad.AddComponent<AD>();

        l.uiRoot = Node("UI Root");
        l.uiRoot.AddComponent<UIRoot>();
        // The UI camera is a child of UI Root; it also carries the AudioSource and UIPlaySound.
        var uiCam = Add<Camera>(l.uiRoot, "Camera");
        uiCam.gameObject.AddComponent<AudioSource>();
        uiCam.gameObject.AddComponent<UIPlaySound>();
        Add<UISprite>(l.uiRoot, "eggTime");
        // The "EatNum" label sits two levels down, at UI Root/Sprit/anm, beside anm's Animation.
        var anm = Node("anm", Node("Sprit", l.uiRoot));
        anm.AddComponent<Animation>();
        Label(anm, "EatNum").gameObject.AddComponent<TweenScale>();
        var jingdu = Add<UISprite>(l.uiRoot, "jingdu");
        l.store = BuildStore(l.uiRoot);

        // The camera group starts at y 3. GameCam stores that height in Awake, so P_D is 0 at
        // first; a camera at y 13 gives P_D 10.
        l.camGroup = Node("MainCamGroup", null, 3);
        l.camGroup.AddComponent<GameCam>();
        var cam = Add<Camera>(l.camGroup, "Cam");
        cam.gameObject.AddComponent<Animator>();
        // rockPos sits 8 above the camera, which puts it at world y 11 when the camera starts at
        // 3.
        Node("rockPos", cam.gameObject, 8);
        Add<MeshRenderer>(l.camGroup, "BG");

        l.grm = Node("GRM");
        var grm = l.grm.AddComponent<GRM>();
        // The GRM references are set while the root is still inactive, so they are already there
        // when its Awake runs.
        grm.gameCam = cam;
        grm.uiCam = uiCam;
        grm.ui_jingdu = jingdu.transform;

        l.gameCenter = Node("GameCenter");
        l.gameCenter.AddComponent<GameCenter>();
        // The spider sits at y -10 and the climber at 0, so GameCam's first spriderDis is 0 -
        // (-10) = 10.
        var sprider = Node("Sprider", l.gameCenter, -10);
        sprider.AddComponent<Sprider>();
        // Builds the chain spiderbody/Spider/headAnm/Slight under Sprider, with no components on
        // it.
        Node("Slight", Node("headAnm", Node("Spider", Node("spiderbody", sprider))));

        l.levelGo = Node("Level");
        l.levelManager = l.levelGo.AddComponent<LevelManager>();
        Node("StartGame", l.levelGo);
        // The run goes from "StartGame" at local 0 to "End" at endY, which is 200 by default.
        Node("End", l.levelGo, endY);

        l.me = Node("Me");
        l.me.tag = "Me";
        l.me.AddComponent<Me>();
        l.me.AddComponent<BoxCollider2D>();
        l.me.AddComponent<Rigidbody2D>();

        l.tili = Node("TiliShow");
        var tiliShow = l.tili.AddComponent<TiliShow>();
        // Lays out one egg per TiliManager.MaxTili at x = i - 2.5, so eggs 0 and 5 sit at -2.5 and
        // 2.5.
        for (int i = 0; i < TiliManager.MaxTili; i++)
        {
            var egg = Node("egg" + i, l.tili);
            egg.transform.localPosition = new Vector3(i - 2.5f, 0, 0);
            egg.AddComponent<SpriteRenderer>();
            egg.AddComponent<TweenColor>();
            egg.AddComponent<ColorDelay>();
        }
        // The outEgg prefab object becomes the TiliShow's outEggAnm and gets a "fristFly" clip.
        tiliShow.outEggAnm = Host.Prefab("outEgg").transform;
        Anim(tiliShow.outEggAnm.gameObject, "fristFly");

        if (withRock)
        {
            // The rock is its own inactive root at y 10. It takes 3 hits (maxHitNum), which
            // Program's three Hit calls match.
            l.rock = Node("LockRock", null, 10);
            var rock = l.rock.AddComponent<LockRock>();
            rock.maxHitNum = 3;
            rock.num = 2;
            rock.BreakEff = Host.Prefab("BreakEff");
        }
        return l;
    }

    /// <summary>
    /// The store panel: under each product's object a "BG" buy button (UIButton and BoxCollider2D)
    /// holding the price label.
    /// </summary>
    public static UIStore BuildStore(GameObject uiRoot)
    {
        // The store is a child of the given UI root, with "buyIn" and "buyOut" clips.
        var storeGo = Node("store", uiRoot);
        Anim(storeGo, "buyIn", "buyOut");
        var store = storeGo.AddComponent<UIStore>();
        Func<string, UILabel> product = name =>
        {
            // Each product becomes the object name/BG/price, and the lambda returns the price
            // label.
            var bg = Node("BG", Node(name, storeGo));
            bg.AddComponent<UIButton>();
            bg.AddComponent<BoxCollider2D>();
            return Label(bg, "price");
        };
        store.label_double = product("DoubleGold");
        store.label_gold1 = product("A");
        store.label_gold2 = product("B");
        store.label_dim1 = product("C");
        store.label_dim2 = product("D");
        store.label_XinShou = product("E");
        // Product "F" is built, but no store field keeps its label.
        product("F");
        store.label_WuXian = product("G");
        return store;
    }
}
