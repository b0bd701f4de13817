// Stand-in for the NGUI user-interface kit: only the members the game scripts use, written
// small and plain so the scripts compile and run against the UnityEngine stand-in.
using UnityEngine;

public class UIRoot : MonoBehaviour { }

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { set { color.a = value; } }
}

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UISlider : MonoBehaviour
{
    public UIWidget foregroundWidget;
    float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>
/// This is an empty component here, while NGUI's UIButton tints its target widget on hover and
/// press.
/// </summary>
public class UIButton : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Only onClick exists here, while NGUI's UIEventListener also offers onPress, onHover, onDrag
    /// and other delegates.
    /// </summary>
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        if (l == null) l = go.AddComponent<UIEventListener>();
        return l;
    }

    // Message sent by the host: go.SendMessage("OnClick").
    void OnClick() { if (onClick != null) onClick(gameObject); }
}

/// <summary>
/// Unlike NGUI's UIGrid, which lays children out by its arrangement, cellWidth and maxPerLine
/// settings, this stub only stacks the active children in one column, cellHeight apart.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Lays the active children out in a column, top to bottom.
    public void Reposition()
    {
        Transform t = transform;
        int row = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            c.localPosition = new Vector3(0f, -row * cellHeight, 0f);
            row++;
        }
    }
}

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;

    void Awake() { if (target == null) target = GetComponent<Animation>(); }

    // The stand-in cannot play backwards: both directions play the clip from its start.
    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (target == null) target = GetComponent<Animation>();
        if (target == null) return;
        if (string.IsNullOrEmpty(clipName)) target.Play();
        else target.Play(clipName);
    }
}

public class UIPlaySound : MonoBehaviour
{
    public void Play()
    {
        AudioSource src = GetComponent<AudioSource>();
        if (src != null) src.Play();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public float tweenFactor;
    bool forward = true;
    float waited;

    public void Play(bool forward = true)
    {
        this.forward = forward;
        enabled = true;
    }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
        waited = 0f;
        OnUpdate(tweenFactor);
    }

    // Protected (not private) so reflection on a subclass finds them.
    protected virtual void OnEnable() { waited = 0f; }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        waited += dt;
        if (waited < delay) return;
        float step = Mathf.Min(dt, waited - delay);
        float delta = duration > 0f ? step / duration : 1f;
        tweenFactor = Mathf.Clamp01(tweenFactor + (forward ? delta : -delta));
        OnUpdate(tweenFactor);
        if (forward ? tweenFactor >= 1f : tweenFactor <= 0f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = go.GetComponent<TweenScale>();
        if (t == null) t = go.AddComponent<TweenScale>();
        t.from = go.transform.localScale;
        t.to = scale;
        t.duration = duration;
        t.Play(true);
        t.ResetToBeginning();
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float f) { transform.localPosition = Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float f)
    {
        Vector3 e = Lerp(from, to, f);
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        float a = from + (to - from) * f;
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) { w.alpha = a; return; }
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null) { Color c = sr.color; c.a = a; sr.color = c; }
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        Color c = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
                            from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) { w.color = c; return; }
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null) sr.color = c;
    }
}

/// <summary>
/// This only holds centeredObject, while NGUI's UICenterOnChild also springs its scroll view to the
/// nearest child and sets that field itself.
/// </summary>
public class UICenterOnChild : MonoBehaviour { public GameObject centeredObject; }

public class SpringPanel : MonoBehaviour { }

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }
}

public static class Localization
{
    // The key itself: no "Localization" TextAsset ships.
    public static string Get(string key)
    {
        return key;
    }
}
