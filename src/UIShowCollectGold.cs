/*
 * Shows the level's collected gold on the attached UILabel each frame while a level is loaded.
 * DoDouble plays a doubling effect: an immediate scale-up with a sound, the shown value doubling
 * half a second later, and a shrink at two seconds.
 */
using UnityEngine;

public class UIShowCollectGold : MonoBehaviour
{
    private UILabel label_;
    [HideInInspector]
    public bool isDouble;
    
    public void DoDouble()
    {
        Invoke("SetDouble", 0.5f);
        Da();
        Invoke("Xiao", 2f);
    }

    void Da()
    {
        TweenScale.Begin(gameObject, 0.1f, new Vector3(3f, 2f, 2f));
        GetComponent<AudioSource>().Play();
    }

    void Xiao()
    {
        TweenScale.Begin(gameObject, 0.1f, new Vector3(0.7f, 0.5f, 1f));
    }

    void SetDouble()
    {
        isDouble = true;
    }
    void Awake()
    {
        label_ = GetComponent<UILabel>();
        if (label_ == null)
        {
            // Disabling the component stops Update, which would otherwise write to a missing
            // label.
            enabled = false;

            Debug.Log(gameObject.name + "label_ is null");
        }
    }

    void Update()
    {
        if (LevelManager.Instance != null)
        {
            int num = Data_RecordLevel.Instance.curGetGoldNum;
            if (isDouble)
            {
                num *= 2;
            }
            label_.text = num.ToString();
        }
    }
}
