using System;
using UnityEngine;

/// <summary>
/// Stamina: 0 to 6 points, one point back every 100 s below 6. The points and the time the running
/// recovery began are saved, so recovery goes on while the game is closed.
/// </summary>
public class TiliManager
{
    public const int MaxTili = 6;
    public const int RecoverySeconds = 100;
    const string KEY_TILI = "TiliManager_tili";
    const string KEY_TIME = "TiliManager_time";

    public static TiliManager Instance { get; private set; }
    public static event Action onTiliChange;

    int tili_;
    DateTime recoveryStart_;

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            Instance = new TiliManager();
            Instance.tili_ = PlayerPrefs.GetInt(KEY_TILI, MaxTili);
            Instance.recoveryStart_ = PlayerPrefs.HasKey(KEY_TIME)
                ? new DateTime(long.Parse(PlayerPrefs.GetString(KEY_TIME)))
                : DateTime.Now;
        }
    }

    public int CurTili
    {
        get
        {
            Recover();
            return tili_;
        }
        set
        {
            // Leaving the full state starts the recovery clock.
            if (tili_ >= MaxTili && value < MaxTili)
            {
                SetRecoveryStart(DateTime.Now);
            }
            tili_ = Mathf.Clamp(value, 0, MaxTili);
            PlayerPrefs.SetInt(KEY_TILI, tili_);
            if (onTiliChange != null)
            {
                onTiliChange();
            }
        }
    }

    /// <summary>
    /// Whole seconds until the next point comes back; 0 when full.
    /// </summary>
    public int recoveryRemainTime
    {
        get
        {
            Recover();
            if (tili_ >= MaxTili)
            {
                return 0;
            }
            return RecoverySeconds - (int)(DateTime.Now - recoveryStart_).TotalSeconds;
        }
    }

    void Recover()
    {
        if (tili_ >= MaxTili)
        {
            return;
        }
        int points = (int)((DateTime.Now - recoveryStart_).TotalSeconds / RecoverySeconds);
        if (points > 0)
        {
            SetRecoveryStart(recoveryStart_.AddSeconds(points * RecoverySeconds));
            CurTili = tili_ + points;
        }
    }

    void SetRecoveryStart(DateTime time)
    {
        recoveryStart_ = time;
        PlayerPrefs.SetString(KEY_TIME, time.Ticks.ToString());
    }

    /// <summary>
    /// One point for 100 gold; short of gold, the not-enough-money pop-up opens. At full stamina
    /// nothing is bought.
    /// </summary>
    public void BuyTili()
    {
        if (CurTili >= MaxTili)
        {
            return;
        }
        PlayerSystem.Instance.PayMoney(100, () => { CurTili++; }, UI_NoEnoughM.CreateInstance);
    }

    public static void SetWuxianTili()
    {
        CreateInstance();
        Instance.CurTili = MaxTili;
    }
}
