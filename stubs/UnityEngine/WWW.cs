// Stand-in for Unity's WWW on local files (file:// URLs and plain paths): read at once, so it is done when made.
using System;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (error == null) tex.LoadImage(bytes);
                return tex;
            }
        }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring("file://".Length)) : url;
            if (url.Contains("://") && !url.StartsWith("file://")) { error = "Network is not available"; return; }
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = e.Message; }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }
}
