// Stand-in for the phone's ad services (banner, interstitial, rewarded video, more-games button): no ad ever shows;
// a rewarded video is offered as ready, shows nothing and reports closed without reward.
namespace Platform
{
    public static class Ads
    {
        public static void ShowBanner(bool top)
        {
            UnityEngine.Debug.Log("[Ads] banner at the " + (top ? "top" : "bottom") + ": none to show");
        }

        public static void HideBanner()
        {
            UnityEngine.Debug.Log("[Ads] hide banner");
        }

        public static bool IsBannerVisible()
        {
            return false;
        }

        /// <summary>Banner size in pixels; nothing shows, so nothing is taken.</summary>
        public static UnityEngine.Vector2 BannerSize()
        {
            return UnityEngine.Vector2.zero;
        }

        public static bool ShowInterstitial(string location)
        {
            UnityEngine.Debug.Log("[Ads] interstitial at " + location + ": none to show");
            return false;
        }

        /// <summary>A video is offered as ready; playing it shows none.</summary>
        public static bool IsRewardedVideoReady()
        {
            return true;
        }

        /// <summary>Reports the video closed at once, without a reward.</summary>
        public static void PlayRewardedVideo(string key, System.Action<bool> onClose)
        {
            UnityEngine.Debug.Log("[Ads] rewarded video for " + key + ": none to show, closed without reward");
            onClose(false);
        }

        public static void ShowMoreGames(bool show)
        {
            UnityEngine.Debug.Log("[Ads] more-games button " + (show ? "shown" : "hidden"));
        }

        public static void ShowMoreGamesDialog(string id, string url)
        {
            UnityEngine.Debug.Log("[Ads] more-games dialog " + id + " " + url);
        }
    }
}
