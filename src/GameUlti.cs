/*
 * Scene look-ups by tag or singleton, a check on saved level progress for Classic mode, and UI
 * setters that log an error naming the owner instead of throwing when a reference is missing.
 */
using UnityEngine;

/// <summary>
/// Shared look-ups and null-safe UI setters.
/// </summary>
public class GameUlti
{
    /// <summary>
    /// Classic mode opens once this level has been finished.
    /// </summary>
    public const string ClasicOpenLevelID = "L3";

    public static GameObject GetMeInLevel()
    {
        // Returns null when no active object carries the Me tag; the scene is searched on every
        // call.
        return GameObject.FindGameObjectWithTag("Me");
    }

    public static GameCam GetGameCam()
    {
        return GameCam.Instance;
    }

    public static bool IsClasicOpen()
    {
        Data_LevelData ld = Data_Util.GetLevelData(ClasicOpenLevelID);
        // A missing record counts as not open, as does one never finished: FinishCount 0 gives
        // false.
        return ld != null && ld.FinishCount > 0;
    }

    public static void TrySetActive(GameObject go, bool active)
    {
        if (go == null)
        {
            Debug.LogError("TrySetActive: gameobject is null");
            return;
        }
        go.SetActive(active);
    }

    public static void TrySetGameObjectActive(Component owner, GameObject go, bool active)
    {
        if (go == null)
        {
            // owner only supplies its name to the log message.
            Debug.LogError(owner.name + ": gameobject is null");
            return;
        }
        go.SetActive(active);
    }

    public static void TrySetLabel(Component owner, UILabel label, string text)
    {
        if (label == null)
        {
            Debug.LogError(owner.name + ": label is null");
            return;
        }
        label.text = text;
    }

    public static void TrySetSprite(Component owner, UISprite sprite, string spriteName)
    {
        if (sprite == null)
        {
            Debug.LogError(owner.name + ": sprite is null");
            return;
        }
        sprite.spriteName = spriteName;
    }
}
