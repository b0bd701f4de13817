/// <summary>
/// Values of LevelManager.levelType.
/// </summary>
public class LevelType
{
    public const int normal = 0;
    public const int endless = 1;
    public const int mainlevel = 2;
}
