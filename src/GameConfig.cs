/// <summary>
/// Fixed game settings.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// Revive prices by revive count, "gold:N" or "dim:N"; the last one repeats.
    /// </summary>
    public static string[] RebornCostInEndless = new string[] { "gold:200", "gold:500", "dim:5" };

    public static string ui_questItemPath = "UI/QuestItem";

    /// <summary>
    /// Rocks the type 3 ride breaks, by the ride's level.
    /// </summary>
    public static int[] bug3_RockTimes = new int[] { 3, 4, 5, 6, 8 };
}
