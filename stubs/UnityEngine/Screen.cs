// Stand-in for Unity's Screen: a fixed 1024x768 landscape screen, the game's design size.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static ScreenOrientation orientation { get { return ScreenOrientation.LandscapeLeft; } }
    }
}
