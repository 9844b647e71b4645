/// <summary>
/// Sends achievement progress and leaderboard scores to the platform's game service.
/// </summary>
public class GameCenterManager
{
    private static GameCenterManager sInstance;

    public static GameCenterManager GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new GameCenterManager();
        }
        return sInstance;
    }

    /// <summary>
    /// Signs the player in to the game service.
    /// </summary>
    public void Start()
    {
        Platform.GameCenter.Authenticate();
    }

    /// <summary>
    /// percent runs 0 to 100.
    /// </summary>
    public void ReportProgress(string achievementId, float percent)
    {
        Platform.GameCenter.ReportProgress(achievementId, percent);
    }

    public void ReportScore(string leaderboardId, int score)
    {
        Platform.GameCenter.ReportScore(leaderboardId, score);
    }
}
