/*
 * Pause popup for a mini game. The static ShowPauseGame loads the prefab from Resources, attaches
 * it under the scene's UI Root, stores the game, callback and flag on it, and shows it. Clicks are
 * routed by the clicked button's name. Home returns to the Main scene through the loading scene.
 * Close and Continue hide the popup and run the callback once hiding is done.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 暂停界面
/// </summary>
public class PauseGame : PopupBoxBase
{

    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void clickCallback;

    protected NGUIEventDelegate maskEventDelegate;
    protected bool isRankVideo;

    #region 全局方法
    public static void ShowPauseGame(PMiniGame cur, bool isTrue, ED_Void callback)
    {
        GameObject root = GameObject.Find("UI Root");
        GameObject prefab = Resources.Load("UI/Prefabs/P001/PauseGame") as GameObject;
        // Fields are assigned after AddChild has created the popup, so they are ready for the
        // button handler and the hide callback.
        GameObject subnode = NGUITools.AddChild(root, prefab);
        PauseGame pauseScript = subnode.GetComponent<PauseGame>();
        pauseScript.curGame = cur;
        pauseScript.clickCallback = callback;
        pauseScript.isRankVideo = isTrue;
        pauseScript.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }
    #endregion

    #region Unity回调
    protected override void SuperAwake()
    {
        base.SuperAwake();

        // The delegate component is added to the mask at runtime, so touch-end events on the mask
        // reach ClickMaskHideThis.
        maskEventDelegate = this.mMask.gameObject.AddComponent<NGUIEventDelegate>();
        maskEventDelegate.OnTouchEnd += ClickMaskHideThis;
    }
    #endregion

    #region  自定义方法
    protected void ClickMaskHideThis(NGUIEventDelegate sender)
    {
    }
    #endregion

    #region 外部调用方法
    // Button Click
    public void OnButtonClick()
    {
        // UIButton.current is the NGUI button that is firing the click. The cases therefore depend
        // on the button GameObjects having exactly these names, and any other name is ignored.
        switch (UIButton.current.name)
        {
            case "Btn_Home":
                {
                    // With no game assigned, Home does nothing, not even play a sound.
                    if (curGame)
                    {
                        Common.PlaySoundEffect("Common:001");                      
                        curGame.GotoScene("Main", "LoadingScene");
                    }
                }
                break;
            case "Btn_Close":
            case "Btn_Goon": // 继续游戏
                {
                    Common.PlaySoundEffect("Common:002");
                    // The callback runs inside Hide's completion, so the caller resumes only after
                    // the popup has finished hiding; a null callback is skipped.
                    Hide(new ED_Void(() =>
                    {
                        if (clickCallback != null)
                        {
                            clickCallback();
                        }
                    }));
                }
                break;
        }
    }
    #endregion
}
