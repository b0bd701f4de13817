/*
 * Shows one message popup at a time: GetOrCreateIntance loads the ShowInfo prefab from Resources,
 * parents it under the scene's UIRoot and keeps it in a static field, which OnDestroy clears so
 * the next call builds a new one. Init sets the text, and OnClickCancel runs the cancel callback
 * once, then destroys the popup.
 */
using UnityEngine;
using System;

public class ShowInfo : MonoBehaviour {

    private static ShowInfo _instance;

    public UILabel info;
    public GameObject cancelBtn;

    public Action onclickOK;
    public Action onclickCancel;

    public static ShowInfo GetInstance()
    {
        return _instance;
    }

    public static ShowInfo GetOrCreateIntance()
    {
        if (_instance == null)
        {
            GameObject prefab = Resources.Load<GameObject>("ShowInfo");
            GameObject obj = GameObject.Instantiate(prefab);
            UIRoot uiRoot = FindObjectOfType<UIRoot>();
            obj.transform.parent = uiRoot.transform;
            Transform trans = obj.transform;
            trans.localPosition = Vector3.zero + new Vector3(0, 120, 0);
            // Outside the scene named Main_level the popup is drawn at 1.5 times its size.
            if (!Application.loadedLevelName.Equals("Main_level"))
            {
                trans.localScale = Vector3.one * 1.5f;
            }
            else
            {
                trans.localScale = Vector3.one;
            }
            _instance = obj.GetComponent<ShowInfo>();
        }

        return GetInstance();
       
    }
	void OnDestroy () {
        // Only the live instance clears the field, so destroying another copy leaves it intact.
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {

    }

    public void Init(string des)
    {
        if (info) info.text = des;
    }

    public void Hide()
    {
        Destroy(gameObject);
    }
    public void OnClickCancel()
    {
        if (onclickCancel != null)
        {
            onclickCancel();
            onclickCancel = null;
        }
       
        Hide();
    }

}
