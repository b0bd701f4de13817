/*
 * Four static events report rocks and sprites spawned or collected, with a count; producers call
 * the matching On method and subscribers attach to the static event.
 */
using System;

/// <summary>
/// Level events: each method raises its static event with the count.
/// </summary>
public class GameEvent
{
    public static event Action<int> onBornRock;
    public static event Action<int> onGetRock;
    public static event Action<int> onBornSprite;
    public static event Action<int> onGetSprite;

    public static void OnBornRock(int num)
    {
        // The null check skips raising when nothing is subscribed, since invoking an empty event
        // field throws.
        if (onBornRock != null) onBornRock(num);
    }
    public static void OnGetRock(int num)
    {
        if (onGetRock != null) onGetRock(num);
    }
    public static void OnBornSprite(int num)
    {
        if (onBornSprite != null) onBornSprite(num);
    }
    public static void OnGetSprite(int num)
    {
        if (onGetSprite != null) onGetSprite(num);
    }
}
