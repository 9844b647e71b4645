// Stand-in for Unity's PlayerPrefs: values kept in a file in PlayerLoop.DataFolder, so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps int, float and string prefs in a dictionary that is loaded from a tab-separated text
    /// file on first access. Setters and deletes mark the dictionary dirty, and Save rewrites the
    /// whole file. Save also runs on process exit if anything has changed.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static bool s_dirty;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (s_dirty) Save(); };
        }

        static string FilePath { get { return Path.Combine(PlayerLoop.DataFolder, "PlayerPrefs.txt"); } }

        /// <summary>
        /// Unity's PlayerPrefs has no such member. It drops the cached values without saving them,
        /// so the next access reloads from the file and any unsaved changes are lost.
        /// </summary>
        internal static void Forget() { s_values = null; s_dirty = false; }

        // File: one entry a line, "type<TAB>key<TAB>value" with \\, \t and \n escaped.
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    if (p[0] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") s_values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else s_values[key] = v;
                }
                return s_values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value) { Values[key] = value; s_dirty = true; }
        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) s_dirty = true; }
        public static void DeleteAll() { Values.Clear(); s_dirty = true; }

        public static void Save()
        {
            if (s_values == null) return;
            var sb = new StringBuilder();
            foreach (var kv in s_values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            Directory.CreateDirectory(PlayerLoop.DataFolder);
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            s_dirty = false;
        }
    }
}
