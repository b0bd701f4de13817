/// <summary>
/// A player system that keeps its state in PlayerPrefs.
/// </summary>
public interface I_System
{
    void SaveData();
    void LoadData();
}
