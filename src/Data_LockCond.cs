/// <summary>
/// One unlock condition row. The columns are id, param and des; param is a number of gold or
/// sprites, or a level id for CommonLevel.
/// </summary>
public class Data_LockCond
{
    /// <summary>
    /// Reads the first three columns in order; extra columns are ignored, and fewer than three
    /// throw IndexOutOfRangeException.
    /// </summary>
    public Data_LockCond(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        paramStr = p[cursor++];
        des = p[cursor++];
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
}
public class Data_LockCond_Money : Data_LockCond
{
    public int param
    { get; private set; }
    public Data_LockCond_Money(string[] p) : base(p)
    {
        // int.Parse throws FormatException when the param column is not a whole number, so money
        // conditions need a number.
        param = int.Parse(paramStr);
    }
}
public class Data_LockCond_CommonLevel : Data_LockCond
{
    public string levelID
    { get; private set; }
    public Data_LockCond_CommonLevel(string[] p) : base(p)
    {
        // A level condition keeps param as text, since it is a level id.
        levelID = paramStr;
    }
}
public class Data_LockCond_GetAllSprite : Data_LockCond
{
    public int param
    { get; private set; }
    public Data_LockCond_GetAllSprite(string[] p) : base(p)
    {
        // The sprite conditions parse param the same way, so each one needs an integer in that
        // column.
        param = int.Parse(paramStr);
    }
}
public class Data_LockCond_GetSingleLevelSprite : Data_LockCond
{
    public int param
    { get; private set; }
    public Data_LockCond_GetSingleLevelSprite(string[] p) : base(p)
    {
        param = int.Parse(paramStr);
    }
}
public class Data_LockCond_GetEndlessSprite : Data_LockCond
{
    public int param
    { get; private set; }
    public Data_LockCond_GetEndlessSprite(string[] p) : base(p)
    {
        param = int.Parse(paramStr);
    }
}
