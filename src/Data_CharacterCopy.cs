/// <summary>
/// The copy character: besides its row, it loads the attributes it copies from the copyatt table.
/// </summary>
public class Data_CharacterCopy : Data_Character
{
    public Data_CopyAtt copyAtt;

    public Data_CharacterCopy(string[] p) : base(p)
    {
    }

    public override void Load()
    {
        base.Load();
        copyAtt = Data_Util.GetCopyAtt(id);
    }
}
