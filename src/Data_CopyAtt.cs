/// <summary>
/// The attributes the copy character copies. The columns are id, maxHP, range and chongpo.
/// </summary>
public class Data_CopyAtt
{
    public Data_CopyAtt(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        maxHP = int.Parse(p[cursor++]);
        range = float.Parse(p[cursor++]);
        chongpo = int.Parse(p[cursor++]);
    }

    public string id
    {
        get; private set;
    }
    public int maxHP
    {
        get; private set;
    }
    public float range
    {
        get; private set;
    }
    public int chongpo
    {
        get; private set;
    }
}
