/*
 * Builds level scenes through GameScene, hangs gameplay components on fresh nodes, drives frames
 * with Host and asserts on scene objects, physics values and the game's static singletons.
 * LevelPlayTest holds the shared level in L, which Play or StartLevel must set before Send or
 * Enter read L.me. A component is usually added while its node is inactive, its fields are filled,
 * and then On plus a Step runs its start-up with those values. Colours come from C(i), so each
 * palette entry has its own red channel and can be told apart in assertions.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Short helpers shared by the level tests; most wrap a scene query or a frame step in one call.
/// </summary>
public abstract class LevelPlayTest : GameTest
{
    /// <summary>
    /// The level under test; each test assigns it through Play, StartLevel or GameScene.BuildLevel.
    /// </summary>
    protected GameScene.Level L;
    /// <summary>
    /// The tap moves the level from Ready to Playing, as J19_LevelFlow asserts, so tests that use
    /// Play start in a running game.
    /// </summary>
    protected void Play(float endY = 200) { L = StartLevel(endY); Tap(); }
    protected static GameObject N(string n, GameObject p = null, float y = 0) => GameScene.Node(n, p, y);
    protected static T A<T>(GameObject g) where T : Component => g.AddComponent<T>();
    protected static void On(params GameObject[] gs) { foreach (var g in gs) g.SetActive(true); }
    protected static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
    protected static void Step(int n = 1) { for (int i = 0; i < n; i++) Host.Step(); }
    /// <summary>
    /// Red is i/10 and green and blue stay fixed, so C(3) is (0.3, 0.5, 1) and every i from 0 to 9
    /// gives a distinct colour.
    /// </summary>
    protected static Color C(int i) => new Color(i / 10f, 0.5f, 1);
    /// <summary>
    /// Seven colours C(0) to C(6), used as a BGColor palette, so index 6 is its last entry.
    /// </summary>
    protected static Color[] Cs() { var c = new Color[7]; for (int i = 0; i < 7; i++) c[i] = C(i); return c; }
    /// <summary>
    /// The player's Collider2D goes in as the message argument, so a trigger handler acts as if the
    /// player had touched it.
    /// </summary>
    protected void Send(GameObject g, string msg) => g.SendMessage(msg, L.me.GetComponent<Collider2D>());
    protected void Enter(GameObject g) => Send(g, "OnTriggerEnter2D");
    protected static Transform Spider => Sprider.instance.transform;
    protected static Data_RecordLevel Rec => Data_RecordLevel.Instance;
    protected static Animator CamAnim => GameCam.Instance.GetComponentInChildren<Animator>();
}

public class LevelTests : LevelPlayTest
{
    [Fact]
    public void J19_LevelFlow()
    {
        // The end line sits at y 20, so the two climbs of 10 below reach it on the second.
        L = StartLevel(20);
        var lm = L.levelManager;
        int tili = TiliManager.Instance.CurTili, gold = PlayerSystem.Instance.moneySys.Gold;
        Assert.Equal((int)LevelManager.State.Ready, lm.gameState);
        // Starting a run costs one unit of tili, checked two lines down.
        Tap();
        Assert.Equal((int)LevelManager.State.Playing, lm.gameState);
        Assert.True(GameCenter.instance.canGo);
        Assert.Equal(tili - 1, TiliManager.Instance.CurTili);
        // Three hits break the rock; LockRock_LastHit shows that this counts two sprites, which
        // the totals at the end expect.
        for (int i = 0; i < 3; i++) L.Hit(L.rock);
        L.levelGo.transform.Find("StartGame").position = new Vector3(0, 2, 0);
        L.Climb(10);
        Step();
        Assert.Equal(4.08f, lm.runMeter, 3);
        Assert.Equal(13f, L.camGroup.transform.position.y, 3);
        Assert.Equal(10, GameCam.Instance.P_D);
        Assert.Equal(10 - Spider.position.y, GameCam.spriderDis, 3);
        L.Climb(10);
        Step();
        // Passing the end line at y 20 ends the level as complete.
        Assert.Equal((int)LevelManager.State.LevelComplete, lm.gameState);
        var ld = Data_Util.GetLevelData("L1");
        ld.Load();
        Assert.Equal(1, ld.FinishCount);
        // On completion the run's collected gold is added to the wallet.
        Assert.Equal(gold + Rec.curGetGoldNum, PlayerSystem.Instance.moneySys.Gold);
        Assert.Equal(2, Data_record.Instance.all_sprite);
        Assert.Equal(2, Data_record.Instance.singlelevel_sprite);
    }

    [Fact]
    public void EndlessLevel_DeathNotRevivedCompletesTheRun()
    {
        // The mission list is saved before the level is built, and missions 2001 and 4001 are read
        // back at the end.
        PlayerPrefs.SetString(RandomMissionManager.KEY, "2001,4001,1001");
        L = GameScene.BuildLevel();
        L.levelManager.levelType = LevelType.endless;
        // With the end line off, climbing 40 cannot complete the level, so only the death trigger
        // can end the run.
        L.levelGo.transform.Find("End").gameObject.SetActive(false);
        L.Activate();
        Host.Run(0.2f);
        int gold = PlayerSystem.Instance.moneySys.Gold;
        Tap();
        for (int i = 0; i < 3; i++) L.Hit(L.rock);
        L.Climb(40);
        Step();
        var dead = N("dead");
        A<MeDead02>(dead);
        On(dead);
        Step();
        Enter(dead);
        // In an endless level the death trigger completes the run, while J30_ContactHazards shows
        // the same trigger giving GameOver in a normal level.
        Assert.Equal((int)LevelManager.State.LevelComplete, L.levelManager.gameState);
        Assert.Equal(gold + Rec.curGetGoldNum, PlayerSystem.Instance.moneySys.Gold);
        Assert.Equal(2, Data_record.Instance.endless_sprite);
        Assert.Equal(20, Data_Util.GerEndlessMission("2001").GetCur());
        Assert.Equal(2, Data_Util.GerEndlessMission("4001").GetCur());
    }

    /// <summary>
    /// Makes a label under the UI root named after the HUD component and attaches that component to
    /// it.
    /// </summary>
    UILabel Label<T>() where T : Component
    {
        var l = GameScene.Label(L.uiRoot, typeof(T).Name);
        A<T>(l.gameObject);
        return l;
    }

    [Fact]
    public void J20_HudLabels()
    {
        L = StartLevel(100);
        var money = Label<UI_TotalMoney>();
        var gold = Label<UIShowCollectGold>();
        A<AudioSource>(gold.gameObject);
        var sprite = Label<UIShowSelectSprite>();
        var meter = Label<UI_RunMeter>();
        var rate = Label<UI_RunRate>();
        // Product 3 turns on double gold (see SaveFaFangDaoJu_GrantsEachProduct), so the gold
        // label shows 2n once the level ends.
        Buy("3");
        int before = PlayerSystem.Instance.moneySys.Gold;
        Tap();
        for (int i = 0; i < 3; i++) L.Hit(L.rock);
        L.Climb(50);
        Step();
        int n = Rec.curGetGoldNum;
        Assert.Equal(n.ToString(), gold.text);
        Assert.Equal("2", sprite.text);
        // With the end at 100, climbing 50 gives the rate 50 and reaching the end gives 100.
        Assert.Equal("25", meter.text);
        Assert.Equal("50", rate.text);
        L.Climb(50);
        Host.Run(1.5f);
        Assert.Equal((2 * n).ToString(), gold.text);
        // The total money label is the wallet after the doubled run gold is paid in.
        Assert.Equal((before + 2 * n).ToString(), money.text);
        Assert.Equal("100", rate.text);
    }

    [Fact]
    public void J21_EnergyBar()
    {
        L = StartLevel();
        var bar = N("energy", L.uiRoot);
        var ui = A<UIEnegry>(bar);
        ui.sprite_engry = A<UISprite>(bar);
        ui.ganTanHao = N("mark", bar);
        Host.Run(0.1f);
        // The bar stays hidden until an EnergyUITeach trigger is entered.
        Assert.False(bar.activeSelf);
        Tap();
        Host.Run(1);
        Assert.InRange(GameCenter.instance.nowEnegry, 5f, 5.3f);
        // The fill is energy out of 100.
        Assert.Equal(GameCenter.instance.nowEnegry / 100, ui.sprite_engry.fillAmount, 3);
        Assert.False(ui.ganTanHao.activeSelf);
        var teach = N("teach");
        A<EnergyUITeach>(teach);
        On(teach);
        Step();
        Enter(teach);
        Step();
        // Entering the teach trigger shows the bar full, with the mark on.
        Assert.True(bar.activeSelf);
        Assert.Equal(1f, ui.sprite_engry.fillAmount);
        Assert.True(ui.ganTanHao.activeSelf);
        var again = N("teach2");
        A<EnergyUITeach>(again);
        On(again);
        Step();
        // A second EnergyUITeach switches itself off once the teaching has been done.
        Assert.False(again.activeSelf);

        var slider = A<UISlider>(N("slider", L.uiRoot));
        slider.foregroundWidget = A<UISprite>(slider.gameObject);
        var ec = A<EnergyColor>(slider.gameObject);
        ec.C = new[] { C(0), C(1) };
        // pre is the slider threshold: 0.3 lies below it and picks C[0], while 0.8 lies above it
        // and picks C[1].
        ec.pre = 0.5f;
        slider.value = 0.3f;
        Step();
        Assert.Equal(C(0), slider.foregroundWidget.color);
        slider.value = 0.8f;
        Step();
        Assert.Equal(C(1), slider.foregroundWidget.color);
    }

    [Fact]
    public void J22_LockRock()
    {
        Play();
        var bar = GRM.instance.ui_jingdu;
        L.Hit(L.rock);
        int n = Rec.curGetGoldNum;
        // One hit on the lock rock yields 1 to 4 gold; the label shows "+n", the particle rate is
        // n times 20, and the progress bar fills by one of three hits.
        Assert.InRange(n, 1, 4);
        Assert.Equal("+" + n, One<GoldNum>().label.text);
        Assert.Equal(n * 20, One<ParticleSystem>().emissionRate);
        Assert.Equal(1 / 3f, bar.GetComponent<UISprite>().fillAmount, 4);
        Assert.Equal(0.8f, Time.timeScale);
        Step();
        // The progress bar sits at y 7 after the hit; climbing 11 moves it to y 100.
        Assert.Equal(7f, bar.position.y, 3);
        L.Climb(11);
        Step();
        Assert.Equal(100f, bar.position.y);
        Host.Run(3);
        // The floating gold number is gone within three seconds.
        Assert.Null(One<GoldNum>());
    }

    [Fact]
    public void LockRock_LastHit()
    {
        Play();
        // The spider is set at y -2 so that its position after the last hit can be compared.
        Spider.position = new Vector3(0, -2, 0);
        Step();
        L.Hit(L.rock);
        L.Hit(L.rock);
        Assert.Equal(0.5f, Time.timeScale);
        float y = Spider.position.y;
        L.Hit(L.rock);
        // The breaking hit drops the spider by 3, counts two sprites and one broken rock, and
        // lowers timeScale from 0.5 to 0.4.
        Assert.Equal(y - 3, Spider.position.y, 3);
        Assert.Equal(2, Rec.curGetSpriteNum);
        Assert.Equal(1, Rec.breakNitNum);
        Assert.Equal(0f, L.uiRoot.transform.Find("Sprit/anm/EatNum").GetComponent<TweenScale>().tweenFactor);
        Assert.Equal(0.4f, Time.timeScale);
        Step();
        Assert.False(L.rock);
        // Once the rock is destroyed the progress bar is moved out to y 1000.
        Assert.Equal(1000f, GRM.instance.ui_jingdu.position.y);
        Assert.NotNull(GameObject.Find("BreakEff(Clone)"));
    }

    /// <summary>
    /// Spawns a rock at height 5 with scale between minSize 1 and maxSize 2; isUp picks the flying
    /// behaviour asserted in J23_Rocks over the falling one in Rocks_BounceOrBreak.
    /// </summary>
    Rocks Rock(float x, bool up = false)
    {
        var g = N("rock");
        g.transform.position = new Vector3(x, 5, 0);
        A<Rigidbody2D>(g);
        GameScene.Anim(g, "shake").playAutomatically = false;
        var r = A<Rocks>(g);
        r.minSize = 1;
        r.maxSize = 2;
        r.isUp = up;
        r.BreakEff = Host.Prefab("RockBreak");
        On(g);
        Step();
        return r;
    }

    [Fact]
    public void J23_Rocks()
    {
        Play();
        var r = Rock(2, true);
        var rb = r.GetComponent<Rigidbody2D>();
        float s = r.transform.localScale.x;
        Assert.InRange(s, 1, 2);
        // Started at x 2, an up rock gets x velocity -2, y velocity between -5 and -3, and a mass
        // of twice its scale.
        Assert.Equal(-2f, rb.velocity.x);
        Assert.InRange(rb.velocity.y, -5, -3);
        Assert.Equal(2 * s, rb.mass, 4);
        GameCenter.instance.nowEnegry = 100;
        L.Hit(r.gameObject);
        // A hit with full energy spends all of it, sets enegryFast to 500, shakes the camera and
        // breaks the rock.
        Assert.Equal(0f, GameCenter.instance.nowEnegry);
        Assert.Equal(500f, L.me.GetComponent<Me>().enegryFast);
        Assert.Contains("camShake02", CamAnim.triggers);
        Assert.Equal(0.8f, Time.timeScale);
        Step();
        Assert.False(r);
        Assert.Equal(1, Rec.getRockNum);
        Assert.NotNull(GameObject.Find("RockBreak(Clone)"));
    }

    [Fact]
    public void Rocks_BounceOrBreak()
    {
        Play();
        var me = L.me.GetComponent<Me>();
        var r = Rock(2);
        var rb = r.GetComponent<Rigidbody2D>();
        Assert.InRange(rb.gravityScale, 3, 5);
        // A falling rock gets gravity 3 to 5 and a mass of 0.7 times its scale.
        Assert.Equal(0.7f * r.transform.localScale.x, rb.mass, 4);
        L.Hit(r.gameObject);
        // With no energy the hit pushes the player back (enegryFast -2500) and shakes the rock
        // instead of breaking it.
        Assert.Equal(-2500f, me.enegryFast);
        Assert.True(r.GetComponent<Animation>().isPlaying);
        var broud = Rock(0);
        broud.tag = "Broud";
        me.enegryFast = 7;
        L.Hit(broud.gameObject);
        // A rock tagged "Broud" leaves enegryFast alone.
        Assert.Equal(7f, me.enegryFast);
        Step();
        Assert.True(r);
        // Both touched rocks count, although neither broke; the unbroken one is gone after 21
        // seconds.
        Assert.Equal(2, Rec.getRockNum);
        Host.Run(21);
        Assert.False(r);

        me.isBug = true;
        me.bugdata = Data_Util.GetRide("3");
        me.bug3RockCount = 2;
        var b = Rock(0);
        GameCenter.instance.nowEnegry = 50;
        L.Hit(b.gameObject);
        // While riding mount 3 a rock hit uses one of bug3RockCount, sets the rate to 1/3, leaves
        // energy at 50 and breaks the rock.
        Assert.Equal(1, me.bug3RockCount);
        Assert.Equal(1 / 3f, me.bugdata.rate, 4);
        Assert.Equal(50f, GameCenter.instance.nowEnegry);
        Step();
        Assert.False(b);
    }

    FallRock Fall(bool little)
    {
        var g = N("fall");
        A<AudioSource>(g);
        var f = A<FallRock>(g);
        f.littleRock = little;
        var p = Host.Prefab("stone");
        // The stone prefab carries the only EdgeCollider2D, so Count<EdgeCollider2D> counts
        // spawned stones.
        A<EdgeCollider2D>(p);
        f.fallRock = new[] { p };
        On(g);
        Step();
        return f;
    }

    [Fact]
    public void J24_FallRock()
    {
        Play();
        var f = Fall(false);
        Assert.Equal(0, Count<EdgeCollider2D>());
        Enter(f.gameObject);
        Assert.True(f.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("camShake04", CamAnim.triggers);
        Step(2);
        var stone = One<EdgeCollider2D>().transform.position;
        Assert.Equal(1, Count<EdgeCollider2D>());
        // The first stone appears at y 11 and z -1.6, with x between -6 and 6.
        Assert.Equal(11f, stone.y, 3);
        Assert.InRange(stone.x, -6, 6);
        Assert.Equal(-1.6f, stone.z, 3);
        // A climb of 0.25 spawns nothing more, and the following climb of 1 adds one stone.
        L.Climb(0.25f);
        Step(2);
        Assert.Equal(1, Count<EdgeCollider2D>());
        L.Climb(1);
        Step(2);
        Assert.Equal(2, Count<EdgeCollider2D>());
        // An exit by a collider that is not the player's changes nothing, so the next climb still
        // spawns.
        f.SendMessage("OnTriggerExit2D", One<EdgeCollider2D>());
        L.Climb(1);
        Step(2);
        Assert.Equal(3, Count<EdgeCollider2D>());
        // After the player's own exit, further climbing spawns no more stones.
        Send(f.gameObject, "OnTriggerExit2D");
        L.Climb(1);
        Step(2);
        Assert.Equal(3, Count<EdgeCollider2D>());
    }

    [Fact]
    public void FallRock_LittleGapInEndless()
    {
        Play();
        L.levelManager.levelType = LevelType.endless;
        var f = Fall(true);
        Enter(f.gameObject);
        Step();
        // A little-rock trigger in an endless level uses a gap of 0.5.
        Assert.Equal(0.5f, f.fallDetal);
        Send(f.gameObject, "OnTriggerExit2D");
        for (int i = 0; i < 3; i++)
        {
            L.Climb(0.5f);
            Step(2);
        }
        // Here spawning goes on after the player's exit: one stone at entry and one for each 0.5
        // climbed, 1 + 3 = 4.
        Assert.Equal(4, Count<EdgeCollider2D>());
    }

    [Fact]
    public void J25_FireRock()
    {
        Play();
        var g = N("fire");
        var anim = GameScene.Anim(g, "burn");
        anim.playAutomatically = false;
        var f = A<FireRock>(g);
        f.hitNum = 9;
        f.TouchEff = Host.Prefab("touch");
        A<TrailRenderer>(f.TouchEff);
        On(g);
        Step();
        // Start sets hitNum to 3 whatever it was given.
        Assert.Equal(3, f.hitNum);
        L.Hit(g);
        L.Hit(g);
        Step();
        Assert.True(g);
        Assert.True(anim.isPlaying);
        // Two hits play the burn animation and leave two touch effects, and the third destroys the
        // rock.
        Assert.Equal(2, Count<TrailRenderer>());
        L.Hit(g);
        Step();
        Assert.False(g);
    }

    [Fact]
    public void J26_GunAndBullet()
    {
        Play();
        var gun = N("Gun", null, 5);
        var barrel = N("gun", gun);
        N("light", N("gun1", barrel), 1);
        // The barrel is turned 90°, so the light's local offset (0, 1) points to world (-1, 0);
        // added to the gun at y 5, the bullet appears at (-1, 5).
        barrel.transform.rotation = Quaternion.Euler(0, 0, 90);
        var g = A<Gun>(gun);
        g.t1 = 1;
        var shot = Host.Prefab("shot");
        var fb = A<FireBullet>(shot);
        fb.v = 5;
        fb.eff = Host.Prefab("spark").transform;
        g.bullet = shot;
        On(gun);
        Step();
        Assert.Null(One<FireBullet>());
        // The player staying in the trigger fires one bullet, which then moves on along the
        // barrel's direction.
        Send(gun, "OnTriggerStay2D");
        Step();
        var b = One<FireBullet>().transform;
        Assert.Equal(-1f, b.position.x, 3);
        Assert.Equal(5f, b.position.y, 3);
        Step();
        Assert.Equal(-1.1f, b.position.x, 3);
        Host.Run(0.9f);
        // After 0.9 more seconds there is still one bullet, with t1 1.
        Assert.Equal(1, Count<FireBullet>());
        var at = b.position;
        L.Hit(b.gameObject);
        Step();
        Assert.False(b);
        // A hit on the bullet destroys it and leaves the spark where it was.
        Assert.Equal(at, GameObject.Find("spark(Clone)").transform.position);
    }

    FlyEggCreater Eggs()
    {
        // The end line sits at 5000, so climbs of 2000 and more never complete the level.
        L = StartLevel(5000);
        var g = N("eggs");
        var c = A<FlyEggCreater>(g);
        On(g);
        return c;
    }

    [Fact]
    public void J27_GoldenEgg()
    {
        var placed = N("placed", null, 1);
        A<FlyEgg>(placed);
        Eggs();
        On(placed);
        Step();
        // An egg already in the scene is removed once a FlyEggCreater is present.
        Assert.False(placed);
        Host.Run(0.5f);
        Assert.Null(One<FlyEgg>());
        Tap();
        var egg = One<FlyEgg>().transform;
        Host.Run(1);
        // After the tap an egg appears at x 0, low above the player, and climbs along with it.
        Assert.Equal(0f, egg.position.x);
        Assert.InRange(egg.position.y, 1, 2.5f);
        L.Climb(10);
        Host.Run(3);
        Assert.InRange(egg.position.y, 11, 13);
    }

    [Fact]
    public void FlyEgg_OnePer1000m()
    {
        Eggs();
        Tap();
        Object.Destroy(One<FlyEgg>().gameObject);
        Host.Run(0.1f);
        Assert.Null(One<FlyEgg>());
        // Climbing 1961 after the first egg spawns the next one.
        L.Climb(1961);
        Step();
        Assert.NotNull(One<FlyEgg>());
        Object.Destroy(One<FlyEgg>().gameObject);
        UIJump.IsCongci = true;
        L.Climb(2000);
        Host.Run(0.1f);
        // While UIJump.IsCongci is true no egg spawns; one appears on the first frame after it is
        // cleared.
        Assert.Null(One<FlyEgg>());
        UIJump.IsCongci = false;
        Step();
        Assert.NotNull(One<FlyEgg>());
    }

    ShowDis Warn()
    {
        var g = N("warn");
        A<AudioSource>(g);
        var w = N("Waring", g);
        var sp = N("spUI", w);
        GameScene.Anim(sp, "hit").playAutomatically = false;
        A<UISprite>(sp);
        var s = A<ShowDis>(g);
        s.Waring = w.transform;
        s.C = C(3);
        On(g);
        Step(2);
        return s;
    }

    /// <summary>
    /// A child of the spider that the warning switches on while the spider is crashing.
    /// </summary>
    static Transform Slight => Spider.Find("spiderbody/Spider/headAnm/Slight");

    [Fact]
    public void J28_SpiderWarning()
    {
        Play();
        var s = Warn();
        var tint = s.GetComponentInChildren<UISprite>();
        Assert.Equal(Color.gray, tint.color);
        Assert.False(Slight.gameObject.activeSelf);
        // By 6.2 seconds the spider has caught up: crash, light and sound come on, and the spider
        // keeps moving up 0.2 per 0.1 seconds.
        Host.Run(6.2f);
        Assert.True(Sprider.instance.isCrash);
        Assert.True(Slight.gameObject.activeSelf);
        Assert.True(s.GetComponent<AudioSource>().isPlaying);
        float y = Spider.position.y;
        Host.Run(0.1f);
        Assert.Equal(y + 0.2f, Spider.position.y, 3);
        // Climbing 3 clears the crash and turns the tint from gray to C(3).
        L.Climb(3);
        Step(3);
        Assert.False(Sprider.instance.isCrash);
        Assert.False(Slight.gameObject.activeSelf);
        Assert.False(s.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(C(3), tint.color);
        s.HitAgg();
        Assert.True(s.transform.Find("Waring/spUI").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void ShowDis_Thresholds()
    {
        L = StartLevel();
        var tint = Warn().GetComponentInChildren<UISprite>();
        // The spider is placed at y -dis: crashing starts below 4.3 and holds at 4.3 again, which
        // is why the third entry stays true; it clears at 4.7. The tint stays gray for the first
        // three entries.
        float[] dis = { 4.3f, 3.9f, 4.3f, 4.7f, 41f };
        bool[] crash = { false, true, true, false, false };
        for (int i = 0; i < dis.Length; i++)
        {
            Spider.position = new Vector3(0, -dis[i], 0);
            Step(2);
            Assert.Equal(crash[i], Sprider.instance.isCrash);
            Assert.Equal(crash[i], Slight.gameObject.activeSelf);
            Assert.Equal(i < 3 ? Color.gray : C(3), tint.color);
        }
    }

    (SpriteRenderer, Material) Tint(int type)
    {
        L = StartLevel();
        L.levelManager.levelType = type;
        var art = N("SenceArt");
        var sr = A<SpriteRenderer>(N("a", N("ArtColor", art)));
        var g = N("bg");
        A<BGColorChange>(g).BGColor = Cs();
        On(art, g);
        // Returns the scene-art sprite and the background material, so both tints can be checked.
        return (sr, L.camGroup.transform.Find("BG").GetComponent<Renderer>().material);
    }

    [Fact]
    public void J29_BackgroundTint()
    {
        var (art, bg) = Tint(LevelType.normal);
        Host.Run(1.6f);
        // After 1.6 seconds of a normal level the tint is C(1); isBlack changes it to C(6), the
        // palette's last colour.
        Assert.Equal(C(1), art.color);
        Assert.Equal(C(1), bg.GetColor("_TintColor"));
        BGColorChange.isBlack = true;
        Host.Run(0.6f);
        Assert.Equal(C(6), art.color);
    }

    [Fact]
    public void BGColorChange_DistanceBands()
    {
        var (art, bg) = Tint(LevelType.endless);
        Host.Run(0.6f);
        Assert.Equal(C(0), art.color);
        // In endless the tint follows distance: C(0) at the start, C(2) after 1200, and back to
        // C(0) after 2600 in all.
        L.Climb(1200);
        Host.Run(0.6f);
        Assert.Equal(C(2), bg.GetColor("_TintColor"));
        L.Climb(1400);
        Host.Run(0.6f);
        Assert.Equal(C(0), art.color);
    }

    [Fact]
    public void J30_ContactHazards()
    {
        Play();
        var me = L.me.GetComponent<Me>();
        var clone = N("clone", null, 4);
        var cm = A<CloneMe>(clone);
        cm.me = A<Me>(Host.Prefab("meCopy"));
        cm.num = 2;
        var caw = N("caw");
        A<SpriteRenderer>(caw);
        var cw = A<CawChangeMap>(caw);
        cw.Red = C(1);
        cw.Green = C(2);
        var srh = N("srh");
        var eat = A<Animator>(N("SRH", srh));
        A<SRH_ST>(srh).SRH = eat.transform;
        var fall = N("fallT");
        A<FallTriger>(fall);
        var wind = N("wind");
        A<Choujiang>(wind);
        var dead = N("dead");
        A<MeDead02>(dead).i = 2;
        var kill = N("kill");
        A<DestroyOther>(kill);
        On(clone, caw, srh, fall, wind, dead, kill);
        Step();
        var sr = caw.GetComponent<SpriteRenderer>();
        // CawChangeMap starts black, turns Red on a hit and Green when the player is in its shell.
        Assert.Equal(Color.black, sr.color);
        L.Hit(caw);
        Assert.Equal(C(1), sr.color);
        me.inShell = true;
        L.Hit(caw);
        Assert.Equal(C(2), sr.color);
        L.Hit(clone);
        Step();
        Assert.False(clone);
        // CloneMe with num 2 adds two copies, three Me in all, and the third sits at the clone
        // node's y 4.
        Assert.Equal(3, Count<Me>());
        Assert.Equal(4f, Object.FindObjectsOfType<Me>()[2].transform.position.y);
        L.Hit(srh);
        Assert.Equal(new[] { "eat01" }, eat.triggers);
        var rb = L.me.GetComponent<Rigidbody2D>();
        Enter(fall);
        // FallTriger sets the velocity to (0, -0.2) and drag to 1, and the wind then pushes x into
        // a small negative range with y -0.18.
        Assert.Equal(new Vector2(0, -0.2f), rb.velocity);
        Assert.Equal(1f, rb.drag);
        Send(wind, "OnTriggerStay2D");
        Assert.InRange(rb.velocity.x, -0.201f, -0.119f);
        Assert.Equal(-0.18f, rb.velocity.y, 4);
        Enter(dead);
        Assert.Equal(2, Me.DeadEffectIndex);
        Assert.True(me.isDead);
        // MeDead02 saves its index as the death effect, marks the player dead and ends a normal
        // level as GameOver.
        Assert.Equal((int)LevelManager.State.GameOver, L.levelManager.gameState);
        Enter(kill);
        Step();
        Assert.False(L.me);
    }
}
