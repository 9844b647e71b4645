// Stand-in for Unity's WWW on local files (file:// URLs and plain paths): read at once, so it is done when made.
using System;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            // Other URLs (no network here) and missing files give no bytes.
            string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring("file://".Length)) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }
}
