/// <summary>
/// Endless-route settings, from the endless data file.
/// </summary>
public class EndlessLuConfigSet
{
    /// <summary>
    /// Greatest camera climb between two little falling rocks in endless levels.
    /// </summary>
    public static float stoneDens
    {
        get { return Data_Util.GetWJData().stoneDens; }
    }
}
