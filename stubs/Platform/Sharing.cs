// Stand-in for the phone's share sheet, e-mail composer, rating prompt and browser: requests are written to the log.
namespace Platform
{
    public static class Sharing
    {
        public static void OpenURL(string url)
        {
            UnityEngine.Debug.Log("[Sharing] open " + url);
        }

        public static void SendEMail(string addressAndSubject)
        {
            UnityEngine.Debug.Log("[Sharing] e-mail " + addressAndSubject);
        }

        public static void PromptForRating(string title, string message, string url, bool firstTime)
        {
            UnityEngine.Debug.Log("[Sharing] rate prompt \"" + title + "\" \"" + message + "\" " + url + (firstTime ? " (first time)" : ""));
        }

        public static void SharePhoto(string file, string text, string appId)
        {
            UnityEngine.Debug.Log("[Sharing] share " + file + " \"" + text + "\" " + appId);
        }
    }
}
