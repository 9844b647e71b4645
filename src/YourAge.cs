/*
 * An age entry popup. ShowDialog instantiates the prefab under UI Root and shows it, and
 * SuperStart wires every number button, OK and delete to one OnButtonClick, which tells them apart
 * by the clicked button's name. Digits build ageStr; OK records that the dialog was shown, hides
 * it, then runs the callback and sends ageStr through WJUtils.UmengEvent.
 */
using UnityEngine;

public class YourAge : PopupBoxBase {

	protected GameObject NumberBtns;
	protected UIButton mOkBtn;
	protected UIButton mDeleteBtn;
	protected UILabel ageLabel;

	/// <summary>
	/// Holds at most two digits and never starts with 0.
	/// </summary>
	protected string ageStr = string.Empty;
	[HideInInspector]
	public PMiniGame curGame;
	[HideInInspector]
	public ED_Void clickCallback;

	public static YourAge ShowDialog(ED_Void callback)
	{
		GameObject ui = GameObject.Find("UI Root");
		ui = WJUtils.InstantiatePrefab("UI/Prefabs/Base/yourAGE", ui);

		YourAge yourAge = ui.GetComponent<YourAge>();
		yourAge.clickCallback = callback;
		yourAge.haveSound = true;
		yourAge.Show(null,PopupMode.ScaleOutbackWithAlpha);
		return yourAge;
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();

		NumberBtns = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "NumberButtons");
		foreach (var t in NumberBtns.transform)
		{
			// Only children with a UIButton get the handler, and EventDelegate binds it by method
			// name.
			if (((Transform)t).GetComponent<UIButton>() != null)
			{
				((Transform)t).GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnButtonClick"));
			}
		}

		mOkBtn = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Btn_Ok").GetComponent<UIButton>();
		mOkBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnButtonClick"));
		// Hidden until the first accepted digit.
		mOkBtn.gameObject.SetActive(false);

		mDeleteBtn = WJUtils.FindComponent<UIButton>(gameObject, "Btn_delete");
		mDeleteBtn.onClick.Add(new EventDelegate(this, "OnButtonClick"));

		ageLabel = WJUtils.FindComponent<UILabel>(gameObject, "AgeLabel");
		ageLabel.text = ageStr;
	}

	protected void OnButtonClick()
	{
		UIButton currentBtn = UIButton.current;
		string goalName = currentBtn.name;

		switch (goalName)
		{
			case "Btn_0":
			case "Btn_1":
			case "Btn_2":
			case "Btn_3":
			case "Btn_4":
			case "Btn_5":
			case "Btn_6":
			case "Btn_7":
			case "Btn_8":
			case "Btn_9":
				Common.PlaySoundEffect("Common:003");
				// The appended text comes from the button's "number" child label, not from the
				// button name.
				UILabel labelLabel = WJUtils.FindGameObjectByName(currentBtn.gameObject, "number").GetComponent<UILabel>();
				var label = labelLabel.text;

				// A third digit is ignored and a leading 0 is dropped, so pressing 0, 1, 2, 3
				// leaves "12".
				if (ageStr.Length < 2)
				{
					if (ageStr.Length == 0 && goalName == "Btn_0")
					{
						ageStr = string.Empty;
					}
					else
					{
						ageStr = ageStr + label;
					}
				}
				if (!mOkBtn.gameObject.activeSelf && ageStr != string.Empty)
				{
					mOkBtn.gameObject.SetActive(true);
				}
				ageLabel.text = ageStr;
				break;

			case "Btn_Ok":
				Singleton<GameProgressData>.Instance.SetShoedAgeDialog();

				Hide(delegate() {

					if (clickCallback != null)
					{
						clickCallback();
					}

					// The event name depends on the configured language: "ageCN" for Chinese and
					// "ageEN" otherwise.
					if (TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese)
					{
						WJUtils.UmengEvent("ageCN", ageStr);
					}
					else
					{
						WJUtils.UmengEvent("ageEN", ageStr);
					}

				}, false);
				break;
			case "Btn_delete":
				Common.PlaySoundEffect("P009:002");
				ageStr = string.Empty;
				ageLabel.text = ageStr;
				mOkBtn.gameObject.SetActive(false);
				break;
		}
	}
}
