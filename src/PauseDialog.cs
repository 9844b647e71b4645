/*
 * Pause popup loaded from a Resources prefab under the "UI Root" object. It offers resume, a
 * return to the main scene, and a sound toggle that is shown as two alternate buttons.
 */
using UnityEngine;
using DG.Tweening;

public class PauseDialog : PopupBoxBase
{
    [HideInInspector] public PMiniGame curGame;
    [HideInInspector] public ED_Void_I clickCallback;

    protected GameObject voise01;
    protected GameObject voise02;
    protected override void SuperAwake()
    {
        base.SuperAwake();

        //语音按钮
        voise01 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Btn_Voise01");
        voise02 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Btn_Voise02");

        // One of the two voice buttons is visible at a time: Btn_Voise01 while sound is on,
        // Btn_Voise02 while muted.
        voise01.SetActive(!WJSound2D.Mute);
        voise02.SetActive(WJSound2D.Mute);
    }

    protected void SwitchVoise()
    {
        // Flips the global mute flag first, then swaps the visible button to match the new value.
        WJSound2D.Mute = !WJSound2D.Mute;

        voise01.SetActive(!WJSound2D.Mute);
        voise02.SetActive(WJSound2D.Mute);
    }

    public static void ShowDialog(PMiniGame cur, ED_Void_I callback)
    {
        var mUIRoot = GameObject.Find("UI Root");
        GameObject obj = NGUITools.AddChild(mUIRoot, Resources.Load("UI/Base/Prefabs/PauseDialog") as GameObject);
        PauseDialog dialog = obj.GetComponent<PauseDialog>();
        // The game and callback are assigned before Show so they are in place for the button
        // handler.
        dialog.curGame = cur;
        dialog.clickCallback = callback;
        dialog.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    public void OnButtonClick()
    {
        // Dispatch depends on the pressed button's GameObject name, so renaming a button in the
        // prefab stops its case from matching.
        switch (UIButton.current.name)
        {
            case "Btn_Close":
            case "Btn_Goon":
                {
                    Common.PlaySoundEffect("Common:002");        
                    Hide(()=> 
                    {
                        // Passed to Hide, so it runs when Hide calls back; it tells the caller to
                        // resume with the value 1 and assumes a non-null callback.
                        clickCallback(1);
                    }, true);
                }
                break;
            case "Btn_Home":
                {
                    Common.PlaySoundEffect("Common:002");  
                    // Home navigates only when a game was supplied, and this case does not hide
                    // the dialog.
                    if (curGame)
                    {
                        curGame.GotoScene(PageNumber.Main.ToString(), "LoadingScene");
                    }
                }
                break;
            case "Btn_Voise01":
                {   
                    Common.PlaySoundEffect("Common:002"); 
                    SwitchVoise();
                }
                break;
            case "Btn_Voise02":
                {
                    Common.PlaySoundEffect("Common:002"); 
                    SwitchVoise();
                }
                break;
        }
    }
}
