using UnityEngine;

/// <summary>
/// The in-game pop-up menu: its "Photo" and "Home" buttons are handed to the scene as events.
/// </summary>
public class PopupMenu : MonoBehaviour
{
    public event ED_Void OnClickTakePhoto;
    public event ED_Void OnClickGoHome;

    void Awake()
    {
        WJUtils.FindGameObjectByName(gameObject, "Photo").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "ClickTakePhoto"));
        WJUtils.FindGameObjectByName(gameObject, "Home").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "ClickGoHome"));
    }

    protected void ClickTakePhoto()
    {
        if (OnClickTakePhoto != null)
            OnClickTakePhoto();
    }

    protected void ClickGoHome()
    {
        if (OnClickGoHome != null)
            OnClickGoHome();
    }
}
