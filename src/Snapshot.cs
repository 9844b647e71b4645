using UnityEngine;

/// <summary>
/// The photo pop-up over a scene (the "Snapshot" prefab that PBase adds under UI Root): hidden until
/// a snapshot is shown on its "Photo" texture; "Save" puts the last screenshot in the phone's album,
/// "Close" hides it and raises OnClickClose.
/// </summary>
public class Snapshot : MonoBehaviour
{
    public event ED_Void OnClickClose;

    protected UITexture mPhoto;

    void Awake()
    {
        LBSnapshot.Current = this;
        mPhoto = WJUtils.FindComponent<UITexture>(gameObject, "Photo");
        WJUtils.FindComponent<UIButton>(gameObject, "Save").onClick.Add(new EventDelegate(this, "OnClickSave"));
        WJUtils.FindComponent<UIButton>(gameObject, "Close").onClick.Add(new EventDelegate(this, "OnClickCloseButton"));
        gameObject.SetActive(false);
    }

    public void ShowSnapshot(Texture2D photo)
    {
        mPhoto.mainTexture = photo;
        gameObject.SetActive(true);
    }

    protected void OnClickSave()
    {
        Common.PlaySoundEffect("Common:003");
        Screenshot.SaveLastScreenshotToSystemAlbum();
    }

    protected void OnClickCloseButton()
    {
        Common.PlaySoundEffect("Common:002");
        gameObject.SetActive(false);
        if (OnClickClose != null)
            OnClickClose();
    }
}
