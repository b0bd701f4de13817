/*
 * Runs the settings panel. A single instance is created from the "SetUp" prefab under "UI Root".
 * Outside the Main_level scene it also takes the root's layer, is scaled by 1.5 and is centred.
 * Start sets the sound icons from AudioListener.volume, wires up the sound, back, more-games,
 * about and ISBN buttons, and shows or hides the last three using AD flags. Back plays an exit
 * clip, destroys the panel when the clip ends, and invokes onClickBack.
 */
using System;
using UnityEngine;

public class UISetUp : MonoBehaviour {
    public GameObject soundOn;
    public GameObject soundOff;
    static UISetUp _instance;
    public Action onClickBack;
    public GameObject soundbutton;
    public GameObject backbutton;
    public UILabel label_sound;
    public GameObject MoreButton;
    public GameObject about;
    public GameObject banHao;
    /// <summary>
    /// Returns null until GetOrCreateInstance has created the panel, and again after it is
    /// destroyed.
    /// </summary>
    public static UISetUp GetInstance() {
        return _instance;
    }

    public static UISetUp GetOrCreateInstance() {
        if (_instance == null) {
            GameObject prefab = Resources.Load<GameObject>("SetUp");
            if (prefab)
            {
                GameObject obj = Instantiate(prefab);
                GameObject uiRoot = GameObject.Find("UI Root");
                obj.transform.parent = uiRoot.transform;
                obj.transform.localScale = Vector3.one;
                if (obj)
                {
                    _instance = obj.GetComponent<UISetUp>();
                }
                // In any scene other than Main_level the panel is moved to the UI root's layer,
                // scaled by 1.5 in x and y, and centred.
                if (!Application.loadedLevelName.Equals("Main_level"))
                {
                    NGUITools.SetLayer(obj, uiRoot.layer);
                    obj.transform.localScale = new Vector3(1.5f, 1.5f, 0);
                    obj.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                Debug.LogError("没有在resoures里面找到prefab SetUp");
            }
        }
        return GetInstance();
    }

    void Start() {
        // Tells AD the settings screen has opened; OnClickBack sends the matching AD.SettingEnd.
        AD.SettingStart();
        // A volume of exactly 0 counts as muted; any other volume shows the sound-on icon.
        if (AudioListener.volume == 0f) {
            this.soundOn.SetActive(false);
            this.soundOff.SetActive(true);
        }
        else {
            this.soundOn.SetActive(true);
            this.soundOff.SetActive(false);
        }

        if (this.soundbutton) {
            UIEventListener.Get(this.soundbutton).onClick += OnClickSound;
        }
        else {
            Debug.LogError("请指派声音按钮");
        }

        if (this.backbutton) {
            UIEventListener.Get(this.backbutton).onClick += OnClickBack;
        }
        else {
            Debug.LogError("请指派返回按钮");
        }

        if (MoreButton) {
            UIEventListener.Get(this.MoreButton).onClick += OnClickMore;
        }
        else {
            Debug.LogError("请指派 更多游戏 按钮");
        }

        if (about) {
            UIEventListener.Get(about).onClick += OnClickAbout;
        }
        else {
            Debug.LogError("请指派 关于 按钮");
        }

        if (banHao) {
            UIEventListener.Get(banHao).onClick += OnClickBanHao;
        }
        else {
            Debug.LogError("请指派 版号 按钮");
        }

        // The label is set only here, from PlayerSystem.PlaySound, so later toggles in
        // OnClickSound do not change it.
        RefreshSetBtnSoundLable();
        MoreButton.SetActive(AD.Show_More_Btn);
        about.SetActive(AD.Show_About_Btn);
        banHao.SetActive(AD.Show_isbn_Btn);
    }

    public void OnClickMore(GameObject go) {
        AD.OnMoreGame();
    }

    public void OnClickAbout(GameObject go) {
        ShowInfo.GetOrCreateIntance();
        ShowInfo.GetInstance().Init(AD.aboutText);
    }

    public void OnClickBanHao(GameObject go) {
        ShowInfo.GetOrCreateIntance();
        ShowInfo.GetInstance().Init(AD.bnText);
    }

    void OnClickBack(GameObject go) {
        AD.SettingEnd();
        Animation anim = GetComponent<Animation>();
        if (anim == null) {
            Debug.LogError("SetUp界面上应该有一个animation组建");
        }
        else {
            string clipName = "UpgradeOut";
            AnimationState state = anim[clipName];
            anim.Play(clipName);
            // Destruction waits for the length of the "UpgradeOut" clip so the exit animation can
            // finish.
            Destroy(gameObject, state.length);
        }

        // The callback runs straight away, before the delayed destroy, and it still runs when no
        // Animation component is found.
        if (this.onClickBack != null) {
            this.onClickBack();
        }
    }

    /// <summary>
    /// Toggles between volume 0 and 1 and saves the choice in "audioOffOn": 0 means sound on and 1
    /// means off.
    /// </summary>
    void OnClickSound(GameObject go) {
        if (AudioListener.volume == 0f) {
            this.soundOn.SetActive(true);
            this.soundOff.SetActive(false);
            AudioListener.volume = 1f;
            PlayerPrefs.SetInt("audioOffOn",0);
        }
        else {
            this.soundOn.SetActive(false);
            this.soundOff.SetActive(true);
            AudioListener.volume = 0f;
            PlayerPrefs.SetInt("audioOffOn", 1);
        }
    }

    void RefreshSetBtnSoundLable() {
        if (label_sound != null) {
            // The text is "OFF" when PlaySound is true and "ON" otherwise.
            label_sound.text = PlayerSystem.PlaySound ? "OFF" : "ON";
        }
    }

    public void Btn_Restore() {
        Debug.Log("当点击了Restore");
    }

}
