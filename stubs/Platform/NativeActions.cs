// Stand-in for the phone's native action bridge (actions called by number): requests are written to the log; folder requests get folders under the data folder.
using System.IO;

namespace Platform
{
    public static class NativeActions
    {
        const int TemporaryFolder = 40;
        const int AlbumFolder = 5;

        public static void CallVoid(int action, string arg)
        {
            UnityEngine.Debug.Log("[Native] action " + action + " \"" + arg + "\"");
        }

        public static string CallRetstr(int action, string arg)
        {
            UnityEngine.Debug.Log("[Native] action " + action + " \"" + arg + "\"");
            string folder;
            if (action == TemporaryFolder)
                folder = Path.Combine(UnityEngine.Application.persistentDataPath, "Temp");
            else if (action == AlbumFolder)
                folder = Path.Combine(UnityEngine.Application.persistentDataPath, "Album", arg);
            else
                return string.Empty;
            Directory.CreateDirectory(folder);
            return folder + Path.DirectorySeparatorChar;
        }
    }
}
