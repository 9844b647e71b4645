/*
 * Confirmation popup for the letter scene. ShowDialog creates it under UI Root, hands it the scene
 * and an optional callback, then shows it. OK resets the saved letter state, takes 10 from the
 * current man's love progress and reopens the scene's dialog; cancel leaves the scene.
 */
using UnityEngine;

public class LovelrtterDialog : PopupBoxBase 
{
	public P009Scenes	curGame;
	public ED_Void		callBack;

	public static void  ShowDialog(P009Scenes cur, ED_Void callback = null)
	{
		GameObject root = GameObject.Find("UI Root");
		root = NGUITools.AddChild(root, Resources.Load<GameObject>("UI/P009/LovelrtterDialog"));
		LovelrtterDialog component = root.GetComponent<LovelrtterDialog>();

		component.curGame = cur;
		component.callBack = callback;
		component.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
	}

	protected 	override void	SuperAwake()
	{
		base.SuperAwake();

		// Both buttons share one handler, which tells them apart by the clicked button's name.
		UIButton buttonYes		= WJUtils.FindComponent<UIButton>(gameObject, "Btn_ok");
		UIButton buttonNo		= WJUtils.FindComponent<UIButton>(gameObject, "Btn_cancel");

		buttonYes.onClick.Add	(new EventDelegate(this,"OnButtonClick"));
		buttonNo.onClick.Add	(new EventDelegate(this,"OnButtonClick"));
	}

	public 		void			OnButtonClick()
	{
		switch(UIButton.current.name)
		{
		case "Btn_ok":
			Common.PlaySoundEffect("Common:003");
			// The 0.2 second delay lets the click sound start before the popup hides; the data
			// changes run only after the hide finishes.
			Schedule.scheduleOnce(gameObject, (float a) => { Hide(()=> { 
					Singleton<GameDataPerson>.Instance.SaveLovelrtter(0);
					int manIndex = Singleton<GameDataPerson>.Instance.GetManIndex();
					// The role key is built from the stored index, e.g. index 2 gives
					// "MaleRole02".
					Singleton<GameProgressData>.Instance.AddMaleLoveProgress("MaleRole0"+manIndex, -10);
					curGame.InitDialog();
				}, true);
			}, 0.2f);
			break;
		case "Btn_cancel":
		case "Btn_Close":
			// Cancel and close both leave for P001 through the loading scene and then run the
			// caller's callback, if one was handed in.
			Schedule.scheduleOnce(gameObject, (float a) => { Hide(()=> { curGame.GotoScene("P001","LoadingScene"); if (callBack != null) callBack(); }, true); }, 0.2f);
			break;
		}
	}
}
