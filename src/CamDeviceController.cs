using UnityEngine;

/// <summary>
/// Shows the phone's camera on its plane behind the studio: the feed of one camera device is
/// drawn as the plane's texture from Start until HideWebCamera; SwitchWebCamera moves to the next
/// device (back and front).
/// </summary>
public class CamDeviceController : MonoBehaviour
{
    protected WebCamTexture mWebCamTexture;
    protected int mDeviceIndex;

    void Start()
    {
        ShowWebCamera();
    }

    protected void ShowWebCamera()
    {
        WebCamDevice[] devices = WebCamTexture.devices;
        if (devices.Length == 0)
            return;
        mWebCamTexture = new WebCamTexture(devices[mDeviceIndex % devices.Length].name);
        GetComponent<Renderer>().material.mainTexture = mWebCamTexture;
        mWebCamTexture.Play();
    }

    public void HideWebCamera()
    {
        if (mWebCamTexture != null)
        {
            mWebCamTexture.Stop();
            mWebCamTexture = null;
        }
    }

    public void SwitchWebCamera()
    {
        HideWebCamera();
        mDeviceIndex++;
        ShowWebCamera();
    }
}
