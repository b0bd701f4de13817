/*
 * One confirm dialog at a time is instantiated from Resources under the scene's UIRoot and cached
 * in a static field. Callers Init the text and OK action, set onclickCancel directly when needed,
 * then Show it. Each button saves its action, clears the callbacks and destroys the dialog before
 * running the action.
 */
using System;
using UnityEngine;

/// <summary>
/// Confirm dialog, built from the "AreSure" prefab on demand: OK runs onOK, cancel runs
/// onclickCancel, and both close it.
/// </summary>
public class UIAreSure : MonoBehaviour
{
    private static UIAreSure _instance;

    public UILabel info;
    public GameObject cancelBtn;

    public Action onOK;
    public Action onclickCancel;

    public static UIAreSure GetInstance()
    {
        return _instance;
    }

    public static UIAreSure GetOrCreateIntance()
    {
        if (_instance == null)
        {
            GameObject prefab = Resources.Load<GameObject>("AreSure");
            GameObject obj = GameObject.Instantiate(prefab);
            UIRoot uiRoot = FindObjectOfType<UIRoot>();
            // Reparenting keeps the world transform, so position and scale are reset to sit
            // centred at unit scale.
            obj.transform.parent = uiRoot.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _instance = obj.GetComponent<UIAreSure>();
        }
        return GetInstance();
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// onlyOK hides the cancel button.
    /// </summary>
    public void Init(string des, Action onOK, bool onlyOK)
    {
        // Init leaves onclickCancel as it was.
        if (info) info.text = des;
        this.onOK = onOK;
        if (cancelBtn) cancelBtn.SetActive(!onlyOK);
    }

    public void OnClickOK()
    {
        // Copied first because Hide clears onOK.
        Action ok = onOK;
        Hide();
        if (ok != null)
        {
            ok();
        }
    }

    public void OnClickCancel()
    {
        Action cancel = onclickCancel;
        Hide();
        if (cancel != null)
        {
            cancel();
        }
    }

    void Hide()
    {
        onOK = null;
        onclickCancel = null;
        // Cleared here because Destroy only takes effect at frame end; otherwise a callback
        // calling GetOrCreateIntance would get this dying dialog.
        if (_instance == this)
        {
            _instance = null;
        }
        Destroy(gameObject);
    }
}
