/*
 * A popup with an Ok button. ShowDialog adds the prefab under "UI Root", shows it with the
 * scale-and-alpha mode and returns the component. Clicking Ok calls Hide with a callback that
 * raises OnClickOk when it has subscribers.
 */
using UnityEngine;

public class NormalPopupBox : PopupBoxBase
{
    protected UIButton mBtnOk;

    public event ED_Void OnClickOk;

    public static NormalPopupBox ShowDialog()
    {
        GameObject rootUI = GameObject.Find("UI Root");
        rootUI = NGUITools.AddChild(rootUI, Resources.Load("UI/Prefabs/NormalPopupBox") as GameObject);
        rootUI.GetComponent<NormalPopupBox>().Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        return rootUI.GetComponent<NormalPopupBox>();
    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
        mBtnOk = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Ok").GetComponent<UIButton>();
        mBtnOk.onClick.Add(new EventDelegate(OnClickClose));
    }
    protected void OnClickClose()
    {
        Hide(()=> { if (OnClickOk != null) OnClickOk(); }, true);
    }
}
