using UnityEngine;

/// <summary>
/// Tells the quest rows which screen shows them: the last enabled one sets useFor.
/// </summary>
public class SetQuestsChildrenActive : MonoBehaviour
{
    public enum Enum_Use
    {
        endlessStart,
        outlastStart,
        gameEnd,
    }

    public static Enum_Use useFor;

    public Enum_Use use;

    void OnEnable()
    {
        useFor = use;
    }
}
