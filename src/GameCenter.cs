using UnityEngine;

/// <summary>
/// The level's energy and counters. Energy fills over curCharacter.enegry seconds once the battle
/// has started, faster or slower while the climber's enegryFast lasts; full energy breaks rocks.
/// </summary>
public class GameCenter : MonoBehaviour
{
    public static GameCenter instance;

    public bool canGo = false;
    public float nowEnegry = 0;
    /// <summary>
    /// How far a breakable rock's last hit knocks the spider back.
    /// </summary>
    public float jituiDis = 3f;

    public bool canChongpo
    {
        get { return nowEnegry >= 100f; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Update()
    {
        if (canGo)
        {
            float perSecond = 100f / PlayerSystem.Instance.curCharacter.enegry;
            GameObject meGo = GameUlti.GetMeInLevel();
            Me me = meGo != null ? meGo.GetComponent<Me>() : null;
            if (me != null)
            {
                perSecond += me.enegryFast / 100f;
                me.enegryFast = Mathf.MoveTowards(me.enegryFast, 0, 1000f * Time.deltaTime);
            }
            nowEnegry = Mathf.Clamp(nowEnegry + perSecond * Time.deltaTime, 0, 100f);
        }
        if (UIEnegry.Instance != null)
        {
            UIEnegry.Instance.Refresh();
        }
    }

    public void UseEnegry()
    {
        nowEnegry = 0;
    }

    public void SpriteNumAdd(int num)
    {
        Data_RecordLevel.Instance.curGetSpriteNum += num;
    }

    /// <summary>
    /// Knocks the spider back down.
    /// </summary>
    public static void JITUI2()
    {
        if (Sprider.instance != null && instance != null)
        {
            Sprider.instance.transform.Translate(new Vector3(0, -instance.jituiDis, 0));
        }
    }
}
