/*
 * Builds small scene objects on a started level and attaches one visual or helper behaviour to
 * each. It activates them with On, then steps the host to check their effect on transforms,
 * renderers, tweens, audio and time scale. Each test stores StartLevel's result in L before
 * building anything, and the assertions read the player, camera and UI root from it. The expected
 * numbers follow from the field values set here, so changing a field means updating the matching
 * assertion.
 */
using UnityEngine;
using Xunit;

public class VisualTests : LevelPlayTest
{
    [Fact]
    public void J31_CleanUpAndFollowers()
    {
        L = StartLevel();
        // DestroyOut removes its object on the first step, and DestroyOutLater keeps its object
        // until the player has climbed 60 further. DestroyMe with time 0.5 is gone after 0.6 s.
        var gone = N("out", null, 1);
        A<DestroyOut>(gone);
        var later = N("later", null, 1);
        A<DestroyOutLater>(later);
        var dm = N("dm");
        A<DestroyMe>(dm).time = 0.5f;
        var ci = N("ci");
        // CiMove drives the Rigidbody2D upward: 12 normally, 16 with faster, and 0 once the object
        // sits at y = 11.
        var rb = A<Rigidbody2D>(ci);
        var cm = A<CiMove>(ci);
        // ShowLines keeps the LineRenderer off until a trigger enters, then draws from (0, 5, 0)
        // to the player, and turns off again on exit.
        var line = N("line", null, 5);
        var lr = A<LineRenderer>(line);
        A<ShowLines>(line);
        var hide = N("hide");
        A<DisableAfterLevelStart>(hide);
        var sd = N("sdui", null, 2);
        var sdu = A<SpriderDisUI>(sd);
        // SpriderDisUI follows the spider but clamps at minY, so a spider at y = −20 leaves the
        // marker at −5.
        sdu.target = Spider;
        sdu.minY = -5;
        var pos = N("pos", null, 10);
        A<UI_Pos>(pos);
        On(gone, later, dm, ci, line, hide, sd, pos);
        Step();
        Assert.False(gone);
        Assert.True(later);
        Assert.False(lr.enabled);
        Assert.Equal(new Vector2(0, 12), rb.velocity);
        Assert.Equal(2f, sd.transform.localPosition.y);
        // UI_Pos is expected to place GRM.instance.ui_jingdu at y = 7.
        Assert.Equal(7f, GRM.instance.ui_jingdu.position.y, 3);
        cm.faster = true;
        Step();
        Assert.Equal(16f, rb.velocity.y);
        ci.transform.position = new Vector3(0, 11, 0);
        Spider.position = new Vector3(0, -20, 0);
        Enter(line);
        Step();
        Assert.Equal(0f, rb.velocity.y);
        Assert.Equal(-5f, sd.transform.localPosition.y);
        Assert.True(lr.enabled);
        Assert.Equal(new Vector3(0, 5, 0), lr.GetPosition(0));
        Assert.Equal(L.me.transform.position, lr.GetPosition(1));
        Send(line, "OnTriggerExit2D");
        Assert.False(lr.enabled);
        Assert.True(hide.activeSelf);
        // DisableAfterLevelStart keeps its object active until the first tap starts the level.
        Tap();
        Assert.False(hide.activeSelf);
        Host.Run(0.6f);
        Assert.False(dm);
        Assert.True(later);
        L.Climb(60);
        Step(2);
        Assert.False(later);
    }

    [Fact]
    public void J32_SlowMotionWhileHeld()
    {
        L = StartLevel();
        var g = N("slow");
        A<CoTimeScale>(g);
        On(g);
        Step();
        // CoTimeScale halves Time.timeScale while the button is held and restores 1 on release;
        // two steps are allowed for the press to register.
        Host.MouseDown(0);
        Step(2);
        Assert.Equal(0.5f, Time.timeScale);
        Host.MouseUp(0);
        Step();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J33_TiltAndScrolling()
    {
        L = StartLevel();
        // Platform and acceleration are set before activation so the tilt behaviours read an
        // Android device tilted by x = 2.
        Application.platform = RuntimePlatform.Android;
        Input.acceleration = new Vector3(2, 0, 0);
        var g = N("tilt");
        A<BGMoveX>(g);
        var rot = A<CamRot>(N("camrot", g));
        rot.speed = 10;
        var sen = A<SenRotate>(N("sen", g));
        var spin = A<rotateThis>(N("spin", g)).transform;
        var uv = N("uv", g);
        A<MeshRenderer>(uv);
        A<UVmove>(uv).speed = 0.01f;
        var sw = N("swap", g);
        var swm = A<MeshRenderer>(sw).material;
        var us = A<UVSwap>(sw);
        us.speed = 0.5f;
        us.changeAlpha = true;
        var snd = N("snd", g);
        var au = A<AudioSource>(snd);
        var ss = A<SoundSweep>(snd);
        ss.AudioPitchMin = 1.5f;
        ss.AudioPitchMax = 2;
        ss.AudioVolumeMin = 0.2f;
        ss.AudioVolumeMax = 0.3f;
        var shake = A<CamAnmCol>(N("shake", g));
        shake.myCamera = L.camGroup.transform.Find("Cam");
        On(g);
        Step();
        float z = spin.eulerAngles.z;
        Host.Run(5);
        // The platform is put back right after the run so the Android setting does not carry into
        // the rest of the test.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.NotEqual(z, spin.eulerAngles.z);
        Assert.Equal(-24f, g.transform.position.x, 2);
        // Euler angles wrap into 0 to 360, so a turn of −10 about y reads as 350.
        Assert.Equal(350f, rot.transform.eulerAngles.y, 1);
        Assert.Equal(3f, sen.transform.localEulerAngles.y, 1);
        Assert.Equal(2.51f, uv.GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        Assert.InRange(au.pitch, 1.5f, 2);
        Assert.InRange(au.volume, 0.2f, 0.3f);
        // UVSwap needs the player to climb before its offset and tint alpha both reach 1.
        L.Climb(2);
        Step(2);
        Assert.Equal(1f, swm.mainTextureOffset.y, 3);
        Assert.Equal(1f, swm.GetColor("_TintColor").a, 3);
        shake.Shake();
        Assert.Contains("camShake01", CamAnim.triggers);
    }

    [Fact]
    public void J34_RenderSetUp()
    {
        L = StartLevel();
        var g = N("fx");
        var line = A<LineRenderer>(g);
        // Each layer helper copies its sortLayerString onto the sibling renderer on the first
        // step, and TailLayer also copies its ID as the sorting order. MeshLayer uses MeTails at
        // order 1, and StartCloseMR disables the mesh.
        A<LineLayer>(g).sortLayerString = "Lines";
        var trail = A<TrailRenderer>(g);
        var tl = A<TailLayer>(g);
        tl.sortLayerString = "Tails";
        tl.ID = 4;
        var mesh = A<MeshRenderer>(g);
        A<MeshLayer>(g);
        A<StartCloseMR>(g);
        var ps = N("ps", g);
        A<ParticleSystem>(ps);
        var pr = A<ParticleSystemRenderer>(ps);
        A<ParticleLayer>(ps).sortLayerString = "Fx";
        var body = N("body", g);
        // MeRenderer gives the body renderer a sprite named body and the nested eye/eye renderer
        // one named eye.
        var eye = A<SpriteRenderer>(N("eye", N("eye", body)));
        var me = A<MeRenderer>(g);
        me.body = A<SpriteRenderer>(body);
        On(g);
        Step();
        Assert.Equal("Lines", line.sortingLayerName);
        Assert.Equal(("Tails", 4), (trail.sortingLayerName, trail.sortingOrder));
        Assert.Equal(("MeTails", 1), (mesh.sortingLayerName, mesh.sortingOrder));
        Assert.False(mesh.enabled);
        Assert.Equal("Fx", pr.sortingLayerName);
        Assert.Equal("body", me.body.sprite.name);
        Assert.Equal("eye", eye.sprite.name);
    }

    [Fact]
    public void J35_ChapterMenu()
    {
        L = StartLevel();
        var g = N("chapter");
        var drag = N("drag", g).transform;
        // With the drag plane at (−1000, 530) the first chapter state applies: colour C(2), cloud
        // shown, audio playing and jj at y = 300. Moving the plane to (0, 930) switches the
        // material to C(3), the card to C(0) and jj to local y −693.
        drag.localPosition = new Vector3(-1000, 530, 0);
        var cloud = N("cloud", g);
        var flash = N("flash", g);
        A<TweenAlpha>(flash);
        var mat = A<MeshRenderer>(g);
        var au = A<AudioSource>(g);
        var c1 = A<ChapterUIColor>(g);
        c1.backColor = Cs();
        c1.dragPlane = drag;
        c1.LFlash = flash;
        c1.coludEff = cloud;
        var card = A<UISprite>(N("card", g));
        var c2 = A<ChapterUIColor2>(card.gameObject);
        c2.backColor = Cs();
        c2.dragPlane = drag;
        c2.centeronchild = A<UICenterOnChild>(g);
        c2.centeronchild.centeredObject = N("up", g);
        A<UIupgrade1>(c2.centeronchild.centeredObject).characterID = "1";
        var jj = N("jj");
        var move = A<UIJJMove>(jj);
        move.GragPlane = drag;
        // This evaluates to 530 − 120000 = −119470.
        move.Y = 530 - 400 * 300;
        move.SunEff = N("sun", jj).transform;
        move.capterMenu = N("menu", jj);
        var sun = N("sun", N("Eff Camera", L.uiRoot));
        var eff = A<ShowDisEff>(N("effbtn", g));
        On(g, jj);
        Step();
        Assert.Equal(C(2), mat.material.GetColor("_Color"));
        Assert.True(cloud.activeSelf);
        Assert.True(au.isPlaying);
        Assert.Equal(C(2), card.color);
        Assert.Equal(300f, jj.transform.position.y);
        Assert.False(move.SunEff.gameObject.activeSelf);
        // ShowDisEff hides the sun under Eff Camera while show is false and shows it once show is
        // true.
        eff.OnClick();
        Assert.False(sun.activeSelf);
        eff.show = true;
        eff.OnClick();
        Assert.True(sun.activeSelf);
        drag.localPosition = new Vector3(0, 930, 0);
        // With the menu hidden and the plane moved, the next step must reactivate SunEff.
        move.capterMenu.SetActive(false);
        Step();
        Assert.Equal(C(3), mat.material.GetColor("_Color"));
        Assert.False(cloud.activeSelf);
        Assert.Equal(C(0), card.color);
        Assert.Equal(-693f, jj.transform.localPosition.y);
        Assert.True(move.SunEff.gameObject.activeSelf);
    }

    [Fact]
    public void J36_TweenHelpers()
    {
        L = StartLevel();
        var g = N("tw");
        var ts = A<TweenScale>(g);
        // The scale tween starts disabled at factor 1; activating the object alone, without a
        // step, must let MyPlayTween enable it and reset the factor to 0.
        ts.enabled = false;
        ts.tweenFactor = 1;
        A<MyPlayTween>(g).tween = ts;
        var tp = A<TweenPosition>(g);
        var tr = A<TweenRotation>(g);
        tp.duration = tr.duration = 2;
        var td = A<TweenDelay>(g);
        // TweenDelay gives the sibling tweens a positive delay, at most 2 for position and at most
        // 0.2 for rotation.
        td.pos = td.rot = true;
        var tc = A<TweenColor>(N("c", g));
        tc.duration = 3;
        A<ColorDelay>(tc.gameObject);
        var sc = A<TweenScale>(N("s", g));
        sc.duration = 3;
        A<ScaleDelay>(sc.gameObject);
        On(g);
        Assert.True(ts.enabled);
        Assert.Equal(0f, ts.tweenFactor);
        Assert.InRange(tp.delay, 0.0001f, 2);
        Assert.InRange(tr.delay, 0.0001f, 0.2f);
        Step();
        // ColorDelay and ScaleDelay take effect after a step; each delay is positive and no more
        // than the 3 s duration, and the two must differ.
        Assert.InRange(tc.delay, 0.0001f, 3);
        Assert.InRange(sc.delay, 0.0001f, 3);
        Assert.NotEqual(tc.delay, sc.delay);
    }
}
