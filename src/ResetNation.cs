/*
 * A country picker popup. On start it fills a ScrollViewSwapper with 76 flags, country_001 to
 * country_076, built through CreateSubItem. Every 0.1 seconds it highlights the flag matching the
 * saved nation. Picking a flag saves that nation at once, refreshes the main button and closes
 * after 0.3 seconds, while Close leaves without saving. While the popup is open the directional
 * light's y angle is 240, and closing turns it back to 280 before RoleInfo reopens.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetNation : PopupBoxBase
{
    [HideInInspector]
    public P000Scenes curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;

	protected GameObject queeRole;
	protected string curNation;
    protected ScrollViewSwapper mSwapper;

	protected List<FlagItem> flagList = new List<FlagItem>();

    public static void ShowResetNation(P000Scenes cur, ED_Void_I callback)
    {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject go = NGUITools.AddChild(root, Resources.Load("UI/Prefabs/P011/p011_Information_country") as GameObject);
        go.transform.localPosition = new Vector3(0, 0f, -600);
        ResetNation rc = go.GetComponent<ResetNation>();
        rc.curGame = cur;
        rc.clickCallback = callback;
		GameObject direcLight = GameObject.Find("Art/Directional light");
		if(direcLight!=null)
		{
			direcLight.transform.localEulerAngles= new Vector3(50,240,0);
		}
        rc.Show();
    }

	protected override void SuperAwake()
    {
		base.SuperAwake();
        mSwapper = WJUtils.FindComponent<ScrollViewSwapper>(this.gameObject, "ItemsList");

		queeRole = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Quee");
		// HandFloral is added only when it is missing, so the role never gets two.
		queeRole.AddComponent<ControlWindowRoleHair>();
		if(queeRole.GetComponent<HandFloral>() == null)
		{
			queeRole.AddComponent<HandFloral>();
		}
	}
	void Start()
	{
        mSwapper.OnCreateSubItem += CreateSubItem;
        // i runs from 1 to 76. The subscription above must come first so the swapper can build
        // rows for these Adds.
        for (int i = 1; i < 77; i++)
        {
            FlagData data = new FlagData(CountryTemplate.Tem("country_" + ChangeIndex(i)), i);
            mSwapper.Add(data);
        }
        InvokeRepeating("CheckSelectedFlag", 0, 0.1f);
	}


    protected GameObject CreateSubItem()
    {
		FlagItem item = WJUtils.InstantiatePrefab("UI/Prefabs/P011/flagItem").AddComponent<FlagItem>();
		item.Onclick += OnClickFlag;
		flagList.Add(item);
        return item.gameObject;
    }

	/// <summary>
	/// Clears every highlight, then sets only the flag whose key equals the saved nation; with no
	/// match, no flag is highlighted.
	/// </summary>
	protected void CheckSelectedFlag()
	{
		string curNationary = GameProgressData.Instance.GetNation();
		foreach (FlagItem item in flagList)
		{
			item.mSelected.SetActive(false);
			if(curNationary == item.key)
			{
				item.mSelected.SetActive(true);
			}
		}
	}

	protected void ResetDirectLight()
	{
		GameObject direcLight = GameObject.Find("Art/Directional light");
		if (direcLight != null)
		{
			direcLight.transform.localEulerAngles = new Vector3(50, 280, 0);
		}
	}
        
	protected void OnClickFlag(FlagItem sender)
	{
		// Cancelling a pending DelayHide restarts the 0.3 second timer, so quick repeated picks
		// close once, after the last pick.
		CancelInvoke("DelayHide");
		Common.PlaySoundEffect("Common:003"); 
        curNation = sender.key;
        if (curNation != null)
        {
            GameProgressData.Instance.SaveNation(curNation);
            curGame.mMainButton.UpdateInfo();
        }
		Invoke("DelayHide", 0.3f);
	}

    public void OnButtonClick()
    {
        switch (UIButton.current.name)
        {
            case "Btn_Close":
                Hide(delegate { ResetDirectLight(); RoleInfo.ShowRoleInfo(curGame, null); });
                break;
    	}
    }

	/// <summary>
	/// Stops both timers and disables every flag collider, so no further pick can save during the
	/// hide.
	/// </summary>
	protected void DelayHide()
	{
		CancelInvoke("DelayHide");
		CancelInvoke("CheckSelectedFlag");
		foreach (FlagItem item in flagList) 
		{
			item.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		Hide(delegate { ResetDirectLight(); RoleInfo.ShowRoleInfo(curGame, null); });
	}

	protected string ChangeIndex(int num)
	{
		if (num < 10) 
		{
			return "00" + num;
		} 
		else if (num < 100) 
		{
			return "0" + num;
		} 
		else 
		{
			return num.ToString();
		}
	}
}
