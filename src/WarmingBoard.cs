/*
 * Shows a popup message box built from a prefab under "UI Root". The close button and, on page
 * P014, a click on the mask hide it and run the caller's callback, while the OK button hides it
 * and may change scene. ShowWarmingBoard sets the fields after AddChild, when Awake has found the
 * label but Start has not yet written the text or hidden the OK button.
 */
using UnityEngine; 

public class WarmingBoard : PopupBoxBase
{
	[HideInInspector]
	public PMiniGame curGame;
	[HideInInspector]
	public ED_Void Callback;//关闭之后所要执行的回调函数
	protected bool isShowOkBtn;//是否展示确定按钮 有些场合只有取消按钮（比如购买资料）
	protected string text;
	protected UILabel label;
	[HideInInspector]
	public bool isDouble = true;//是加载使用     还是退出使用

	public static void ShowWarmingBoard(PMiniGame cur,string text, ED_Void callback,bool _isShowOkBtn = true){
		GameObject Panel = GameObject.Find("UI Root");
		Panel = NGUITools.AddChild(Panel, Resources.Load<GameObject>("UI/Base/Prefabs/Warmingboard"));
		WarmingBoard  WB = Panel.GetComponent<WarmingBoard>();
		WB.curGame = cur;
		WB.Callback = callback;
		WB.text = text;
		WB.isShowOkBtn = _isShowOkBtn;
		WB.Show(null,PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
	}

	protected override void SuperAwake (){
		base.SuperAwake ();
		Init ();
	}
	
	protected override void SuperStart ()	{
		base.SuperStart ();
		SetText();
		if(!isShowOkBtn){
			WJUtils.FindGameObjectByNameInAllChildren(gameObject,"Btn_Ok").SetActive(false);
		}
		// Mask clicks close the box only on page P014; the event component is added when it is
		// missing.
		if(curGame.QueryCurrentPage() == "P014"){
			if(mMask.GetComponent<NGUIEventDelegate>() == null){
				mMask.gameObject.AddComponent<NGUIEventDelegate>();
			}
			mMask.GetComponent<NGUIEventDelegate>().OnSingleClick += OnClickMask;
		}
	}

	protected void Init(){
		label = WJUtils.FindGameObjectByNameInAllChildren(gameObject,"tips").GetComponent<UILabel>();
	}

	protected void SetText(){
		Debug.Log ("text    ========== " + text);
		label.text = text;
	}

	public void OnBtnClick(){
		switch(UIButton.current.name){
		case "Btn_Close":
			Hide(Callback,true);
			break;
		case "Btn_Ok":
			// OK does not run Callback. From P008 it loads P006 through LoadingScene, and on P014
			// it only hides the box.
			Hide(()=>{
				if(curGame.QueryCurrentPage() == "P008"){
					curGame.GotoScene("P006","LoadingScene");
				}else if(curGame.QueryCurrentPage() == "P014"){
				}
			},true);
			break;
		}
	}

	/// <summary>
	/// Acts the same as the close button.
	/// </summary>
	protected void OnClickMask(NGUIEventDelegate sender){
		Hide(Callback,true);
	}
}
