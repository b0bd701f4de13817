/// <summary>
/// One star condition row. The columns are id, param and des.
/// </summary>
public class Data_StarCond
{
    /// <summary>
    /// Reads id, param and des in order, then parses param as an int. Every star condition
    /// therefore needs a whole number in its param column, or FormatException is thrown.
    /// </summary>
    public Data_StarCond(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        paramStr = p[cursor++];
        des = p[cursor++];
        param = int.Parse(paramStr);
    }

    public string id
    {
        get; private set;
    }
    public string paramStr
    {
        get; private set;
    }
    public string des
    {
        get; private set;
    }
    public int param
    {
        get; private set;
    }
}
/// <summary>
/// The subclasses add no data of their own; the type alone tells which condition a row is.
/// </summary>
public class Data_StarCond_NitKilled : Data_StarCond
{
    public Data_StarCond_NitKilled(string[] p) : base(p) { }
}
public class Data_StarCond_FirefliesCollect : Data_StarCond
{
    public Data_StarCond_FirefliesCollect(string[] p) : base(p) { }
}
public class Data_StarCond_FullHealth : Data_StarCond
{
    public Data_StarCond_FullHealth(string[] p) : base(p) { }
}
public class Data_StarCond_NoDamage : Data_StarCond
{
    public Data_StarCond_NoDamage(string[] p) : base(p) { }
}
public class Data_StarCond_SpriteCollect : Data_StarCond
{
    public Data_StarCond_SpriteCollect(string[] p) : base(p) { }
}
public class Data_StarCond_CollectEnergy : Data_StarCond
{
    public Data_StarCond_CollectEnergy(string[] p) : base(p) { }
}
