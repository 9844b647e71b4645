/*
 * A name-editing popup whose input starts with the forui_022 text. OK saves the typed name, and
 * both OK and Close hide the popup and reopen RoleInfo.
 */
using UnityEngine;

public class ResetName : PopupBoxBase
{
	[HideInInspector]
    public P000Scenes curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;



    protected UIInput mNameInput;
    public UIInput input;

    /// <summary>
    /// Placed under Screen_Center at y -75 and z -600.
    /// </summary>
    public static void ShowResetName(P000Scenes cur, ED_Void_I callback)
    {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject go = NGUITools.AddChild(root, Resources.Load("UI/Prefabs/P011/p011_Information_name") as GameObject);
        go.transform.localPosition = new Vector3(0, -75f, -600);

        ResetName rc = go.GetComponent<ResetName>();
        rc.curGame = cur;
        rc.clickCallback = callback;
        rc.Show();
    }

	/// <summary>
	/// Init runs from SuperAwake to prefill the input.
	/// </summary>
	protected override void SuperAwake()
    {
		base.SuperAwake();
        Init();
    }

    protected void Init()
    {
        mNameInput = WJUtils.FindComponent<UIInput>(this.gameObject, "Input");
        mNameInput.value = StringsTemplate.Tem("forui_022").text;
    }

    /// <summary>
    /// Branches on the name of the NGUI button being clicked.
    /// </summary>
    public void OnButtonClick()
    {
        switch (UIButton.current.name)
        {
            case "Btn_Ok":
                // Leaving the prefilled text or clearing the field falls back to the current saved
                // name, so an untouched field saves the same name again.
                if (input.value == StringsTemplate.Tem("forui_022").text)
                {
                    input.value = string.Empty;
                }
                if (input.value == string.Empty)
                {
                    input.value = GameProgressData.Instance.GetRoleName();
                }
                if (input.value != null || input.value!=string.Empty)
                {
                    GameProgressData.Instance.SaveRoleName(input.value);
                }
                // The main button's info is refreshed before hiding, so it shows the saved name.
                curGame.mMainButton.UpdateInfo();
                Hide(delegate { RoleInfo.ShowRoleInfo(curGame, null); });
                break;

            case "Btn_Close":
                Hide(delegate { RoleInfo.ShowRoleInfo(curGame, null); });
                break;
        }
    }
}
