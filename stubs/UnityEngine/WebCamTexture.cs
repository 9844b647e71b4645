// Stand-in for Unity's WebCamTexture and WebCamDevice: the headless machine has no camera, so no device is listed and a feed stays blank.
namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }

        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }

        public WebCamTexture(string deviceName) { this.deviceName = deviceName; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
