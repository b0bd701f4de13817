using UnityEngine;

/// <summary>
/// Reports scores to the leaderboard.
/// </summary>
public class MaxScore
{
    public const string LeaderboardID = "maxscore";

    public void AddGameCenterPaiHang(long score)
    {
        Social.ReportScore(score, LeaderboardID, success =>
        {
            Debug.Log(success ? "排行榜上传成功:" + score : "排行榜上传失败:" + score);
        });
    }
}
