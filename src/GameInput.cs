using UnityEngine;

/// <summary>
/// The game's taps, read from Input.
/// </summary>
public class GameInput
{
    public static bool GetMouseButtonDown(int button)
    {
        return Input.GetMouseButtonDown(button);
    }
    public static bool GetMouseButtonUp(int button)
    {
        return Input.GetMouseButtonUp(button);
    }
}
