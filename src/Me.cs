using UnityEngine;

/// <summary>
/// The climber. HP starts at AttributeSystem's max; at 0 the climber dies, and a RebornManager in
/// the level may revive it, else the level is over.
/// </summary>
public class Me : MonoBehaviour
{
    public static int DeadEffectIndex;

    public bool isBug;
    /// <summary>
    /// The ride while isBug is set.
    /// </summary>
    public Data_Ride bugdata;
    public int bug3RockCount;
    /// <summary>
    /// Energy change per 100 s, fading back to 0.
    /// </summary>
    public float enegryFast;
    public bool inShell;

    public int hp { get; private set; }
    public bool isDead { get; private set; }
    bool wasBug_;

    void Start()
    {
        hp = MaxHP();
    }

    int MaxHP()
    {
        return PlayerSystem.Instance.attributeSys.getMaxHP();
    }

    void Update()
    {
        // Counts each ride once, when it begins.
        if (isBug && !wasBug_ && bugdata != null && Data_RecordLevel.Instance != null)
        {
            Data_RecordLevel.Instance.rideNum[bugdata.bugType]++;
        }
        wasBug_ = isBug;
    }

    /// <summary>
    /// reason tells what changed the HP, e.g. 14 for a deadly trap.
    /// </summary>
    public void AddHP(int value, int reason)
    {
        if (isDead)
        {
            return;
        }
        if (value < 0 && Data_RecordLevel.Instance != null)
        {
            Data_RecordLevel.Instance.isHurt = true;
        }
        hp = Mathf.Clamp(hp + value, 0, MaxHP());
        Debug.Log(string.Format("HP {0} ({1}) 原因:{2}", hp, value, reason));
        if (hp <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        isDead = true;
        RebornManager rm = FindObjectOfType<RebornManager>();
        if (rm != null)
        {
            rm.CheckReborn(Revive, LevelManager.Instance.GameOver);
        }
        else
        {
            LevelManager.Instance.GameOver();
        }
    }

    void Revive()
    {
        isDead = false;
        hp = MaxHP();
        Debug.Log("复活");
    }
}
