/*
 * Popup for saving a photo: showDialog instantiates the prefab under "UI Root", stores the game
 * and callback, then shows the popup with a scaling, fading animation.
 */
using UnityEngine;

public class SavePhotoDialog : PopupBoxBase
{
    public PMiniGame curGame;
    public ED_Void callBack;
    public static void showDialog(PMiniGame cur, ED_Void callback)
    {
        GameObject root = GameObject.Find("UI Root");
        root = NGUITools.AddChild(root, Resources.Load<GameObject>("UI/P009/SavePhotoDialog"));
        SavePhotoDialog dialog = root.GetComponent<SavePhotoDialog>();
        dialog.curGame = cur;
        dialog.callBack = callback;
        dialog.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
    }
    public void OnButtonClick()
    {
        switch (UIButton.current.name)
        {
            case "Btn_ok":
                break;
            case "Btn_cancel":
            case "Btn_Close":
                // callBack runs after the hide animation with no null check, so showDialog must be
                // given a non-null callback.
                Hide(() => {
                    callBack();
                }, true);
                break;
            default:
                break;
        }
    }
}
