/// <summary>
/// Player-wide events. onBreakOut is raised when a level's battle starts and the egg that flew out
/// is spent.
/// </summary>
public class PlayerEventSystem
{
    public event System.Action onBreakOut;

    public void BreakOut()
    {
        if (onBreakOut != null)
        {
            onBreakOut();
        }
    }
}
