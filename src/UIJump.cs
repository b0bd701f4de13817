/// <summary>
/// IsCongci is set while the climber dashes; no golden egg spawns then.
/// </summary>
public class UIJump
{
    public static bool IsCongci;
}
