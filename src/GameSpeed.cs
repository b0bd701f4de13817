using UnityEngine;

/// <summary>
/// The game's time scale, set by slow-motion effects and applied to Time.timeScale.
/// </summary>
public class GameSpeed
{
    static float otherTimeScale_ = 1f;
    public static float otherTimeScale
    {
        get { return otherTimeScale_; }
        set
        {
            otherTimeScale_ = value;
            Time.timeScale = value;
        }
    }
}
