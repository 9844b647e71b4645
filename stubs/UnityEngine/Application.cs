// Stand-in for Unity's Application: scene loading through PlayerLoop's scene table, data paths in PlayerLoop.DataFolder.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return PlayerLoop.DataFolder; } }
        public static string streamingAssetsPath { get { return Path.Combine(PlayerLoop.DataFolder, "StreamingAssets"); } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get { return "1.0"; } }

        public static void LoadLevel(string name) { PlayerLoop.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { PlayerLoop.QueueLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.QueueLoad(name, false); }

        public static void Quit()
        {
            PlayerPrefs.Save();
            // Unlike Unity, the player keeps running: prefs are saved and the call is logged.
            Debug.Log("Application.Quit");
        }
    }
}
