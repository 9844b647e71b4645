// Stand-in for the phone's game service (Game Center / Play Games): reports are written to the log.
namespace Platform
{
    public static class GameCenter
    {
        public static void Authenticate()
        {
            UnityEngine.Debug.Log("[GameCenter] sign-in");
        }

        public static void ReportProgress(string achievementId, float percent)
        {
            UnityEngine.Debug.Log("[GameCenter] achievement " + achievementId + " progress " + percent + "%");
        }

        public static void ReportScore(string leaderboardId, int score)
        {
            UnityEngine.Debug.Log("[GameCenter] leaderboard " + leaderboardId + " score " + score);
        }
    }
}
