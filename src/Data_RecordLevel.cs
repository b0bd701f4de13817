/// <summary>
/// The record of the current level's run, made when the level starts. isOver is set when the run
/// ends, after which the missions may take it.
/// </summary>
public class Data_RecordLevel
{
    public static Data_RecordLevel Instance { get; private set; }

    public int curGetGoldNum;
    public int curGetSpriteNum;
    public float runMeter;
    /// <summary>
    /// Run meter climbed before the first harm.
    /// </summary>
    public float noHarmRunMeter;
    public bool isHurt;
    /// <summary>
    /// Rocks run into and breakable rocks broken.
    /// </summary>
    public int getRockNum;
    public int breakNitNum;
    /// <summary>
    /// Rides started, by bugType.
    /// </summary>
    public int[] rideNum = new int[4];
    public bool isOver;

    static Data_RecordLevel()
    {
        GameEvent.onGetRock += num => { if (Instance != null) Instance.getRockNum += num; };
        GameEvent.onGetSprite += num => { if (Instance != null) Instance.breakNitNum++; };
    }

    public static void CreateInstance()
    {
        Instance = new Data_RecordLevel();
    }
}
