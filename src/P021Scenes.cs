using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TORVILOR;
using DG.Tweening;
/// <summary>
/// P021Scenes.
/// </summary>
public class P021Scenes : PMiniGame
{
	/// <summary>
	/// The art root.
	/// </summary>
	protected GameObject Art_Root;
	/// <summary>
	/// The U. root.
	/// </summary>
	protected GameObject UI_Root;
	/// <summary>
	/// The role.
	/// </summary>
	public AnimationManager mRole;
	/// <summary>
	/// The cam manager.
	/// </summary>
	public CameraManager camManager;
	/// <summary>
	/// The princess dance index.
	/// </summary>
	protected int princessDanceIndex = 0;
	/// <summary>
	/// The title e.
	/// </summary>
	protected GameObject title_E;
	/// <summary>
	/// The title c.
	/// </summary>
	protected GameObject title_C;
	/// <summary>
	/// The play e.
	/// </summary>
	protected UIButton play_e;
	/// <summary>
	/// The play c.
	/// </summary>
	protected UIButton play_c;
	/// <summary>
	/// The video button.
	/// </summary>
	protected UIButton videoBtn;
	/// <summary>
	/// The voice button.
	/// </summary>
	protected UIButton voiceBtn;
	/// <summary>
	/// The pri button.
	/// </summary>
	protected UIButton priBtn;
	/// <summary>
	/// The store button.
	/// </summary>
	protected UIButton storeBtn;

	/// <summary>
	/// The dance list.
	/// </summary>
	protected List<int> danceList = new List<int>();

	/// <summary>
	/// Gets the P number.
	/// </summary>
	/// <returns>The P number.</returns>
	protected override PageNumber GetPageNum()
	{
		return PageNumber.P021;
	}

	/// <summary>
	/// Supers the start.
	/// </summary>
	protected override void SuperStart ()
	{
		base.SuperStart ();
		Art_Root = GameObject.Find("Art");
		UI_Root = GameObject.Find ("UI Root");
		Common.ShowMoreGameButton();
		InitDanceIndex ();
		InitSetLanguage ();
		InitAllBtn ();
		// Each team member gets one of three skin variants by slot: 0 and 3 use "_02_d", 1 and 5
		// use "_d", all others use "_03_d", so the title line-up alternates looks.
		for (int i = 0; i < mRole.teamList.Count; i++) 
		{
			string texNum = string.Empty;
			if (i == 0 || i == 3) 
			{
				texNum = "_02_d";
			}
			else if (i == 1 || i == 5) 
			{
				texNum = "_d";
			}
			else
			{
				texNum = "_03_d";
			}
			GameObject gen2 = mRole.teamList [i].gameObject;
			Material head = WJUtils.FindGameObjectByName (gen2, "Head").GetComponent<SkinnedMeshRenderer> ().materials [0];
			Material body = WJUtils.FindGameObjectByName (gen2, "Body").GetComponent<Renderer> ().materials [0];
			Texture texH = Resources.Load<Texture> ("Entities/Character/Texture/Quee_head" + texNum);
			Texture texB = Resources.Load<Texture> ("Entities/Character/Texture/Quee_body" + texNum);
			head.mainTexture = texH;
			body.mainTexture = texB;
			// Children whose names start with "New" are removed before P021LoadDress, so outfits
			// left from an earlier dress-up are not stacked under the new one.
			foreach (Transform child in mRole.teamList [i].transform) 
			{
				if (child.name.StartsWith ("New")) {
					UnityEngine.Object.Destroy (child.gameObject);
				}
			}
			mRole.teamList [i].P021LoadDress ();
		}
	}
		
	IEnumerator GameCenterLogin ()
	{
		yield return null;
		GameCenterManager.GetInstance ().Start ();
	}
		
	/// <summary>
	/// Raises the loaded event.
	/// </summary>
	protected override void OnLoaded ()
	{
		base.OnLoaded ();
        Common.PlaySoundEffect ("P021:001");
	}

	/// <summary>
	/// Raises the exit event.
	/// </summary>
	protected override void OnExit ()
	{
		base.OnExit ();
		WJUtils.HideMoreGameButton ();
	}

	/// <summary>
	/// Automatics the init left top button.
	/// </summary>
	protected override void AutoInitLeftTopButton()
	{
	}

	/// <summary>
	/// Inits the index of the dance.
	/// </summary>
	private void InitDanceIndex()
	{
		// The dance order is 1, 2, 3, 13, 6, 7, 8. That is seven entries, and PrincessCom wraps
		// back to index 0 after the last one.
		for (int i = 1; i < 4; i++) 
		{
			danceList.Add (i);
		}

		// Dance 13 sits at list index 3, and index 12 or 13 is what makes dance switch the camera
		// to shot 4 or 5.
		danceList.Add (13);
		for (int i = 6; i < 9; i++) 
		{
			danceList.Add (i);
		}
		StartDance (danceList);
	}

	/// <summary>
	/// Inits the set language.
	/// </summary>
	protected void InitSetLanguage()
	{
		title_E = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "Title_logo_eng");
		title_C = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "Title_logo_ch");
		play_c = WJUtils.FindComponent<UIButton> (UI_Root, "Playbutton_C");
		play_e = WJUtils.FindComponent<UIButton> (UI_Root, "Playbutton_E");
		string gameLanguage = SettingReader.ScriptableObject.Language.ToString().ToLower();
		// Only the Chinese language turns the Chinese play button and logo on and the English ones
		// off. Any other language leaves both as the scene set them.
		if (gameLanguage == "chinese") 
		{
			play_c.gameObject.SetActive (true);
			play_e.gameObject.SetActive (false);
		    title_C.SetActive (true);
			title_E.SetActive (false);
		} 	
		// Both buttons are passed in, but PlayBtnAni returns at once for an inactive one, so only
		// the visible button animates.
		PlayBtnAni (play_c.gameObject);
		PlayBtnAni (play_e.gameObject);
	}

	/// <summary>
	/// Plays the button animation.
	/// </summary>
	/// <param name="go">Go.</param>
	protected void PlayBtnAni(GameObject go)
	{
		if (!go.activeSelf) {
			return;
		} 
		// Scale runs 0 to 1.2 over 0.8 s, then 0.9 over 0.3 s, then 1 over 0.1 s, for a 1.2 s
		// pop-in. The three full turns of spin match the first 0.8 s stage, and when they finish
		// the "P021_Begin" particles start.
		go.transform.localScale = Vector3.zero;
		DOTween.To (() => go.transform.localScale, sc => go.transform.localScale = sc, Vector3.one * 1.2f, 0.8f).SetEase (Ease.InOutQuad).OnComplete (() =>
        {
            DOTween.To(() => go.transform.localScale, sc => go.transform.localScale = sc, Vector3.one * 0.9f, 0.3f).OnComplete(() =>
            {
                DOTween.To(() => go.transform.localScale, sc => go.transform.localScale = sc, Vector3.one, 0.1f);
            });
		});
		go.transform.DOLocalRotate(new Vector3(0, 0, -360*3), 0.8f).OnComplete (() => {
			WJUtils.FindComponent<ParticleSystem> (go, "P021_Begin").Play ();
		});
	}

	/// <summary>
	/// Inits all button.
	/// </summary>
	protected void InitAllBtn()
	{
		videoBtn = WJUtils.FindComponent<UIButton> (UI_Root, "button_video");
		voiceBtn = WJUtils.FindComponent<UIButton> (UI_Root, "button_voice");
		storeBtn = WJUtils.FindComponent<UIButton> (UI_Root, "button_store");
		priBtn = WJUtils.FindComponent<UIButton> (UI_Root, "button_pri");
		// Every button routes to OnClickBtn, which tells them apart by the GameObject name. A
		// renamed button would fall through to the default case and do nothing.
		play_c.onClick.Add(new EventDelegate(this, "OnClickBtn"));
		play_e.onClick.Add(new EventDelegate(this, "OnClickBtn"));
		videoBtn.onClick.Add(new EventDelegate(this, "OnClickBtn"));
		voiceBtn.onClick.Add(new EventDelegate(this, "OnClickBtn"));
		storeBtn.onClick.Add(new EventDelegate(this, "OnClickBtn"));
		priBtn.onClick.Add (new EventDelegate(this, "OnClickBtn"));
		// The video button stays hidden until the main scene has been entered once.
		if (GameProgressData.Instance.IsFirstRunMainScene())
		{
			videoBtn.gameObject.SetActive(false);
		}
		// With the purchase done, the store button is hidden and the privacy button moves to (100,
		// 26) to take its place. The same steps run again on the purchase and store-close notices.
		if (Common.IsInAppPurchased()) 
		{
			storeBtn.gameObject.SetActive (false);
			priBtn.transform.localPosition = new Vector3 (100f, 26f, 0f);
		}
	}

	/// <summary>
	/// Raises the notity purchased event.
	/// </summary>
	protected override void OnNotityPurchased()
	{
		base.OnNotityPurchased();
		if (Common.IsInAppPurchased()) 
		{
			storeBtn.gameObject.SetActive (false);
			priBtn.transform.localPosition = new Vector3 (100f, 26f, 0f);
		}
	}

	/// <summary>
	/// Raises the notity store close event.
	/// </summary>
	protected override void OnNotityStoreClose()
	{
		base.OnNotityStoreClose();
		if (Common.IsInAppPurchased()) 
		{
			storeBtn.gameObject.SetActive (false);
			priBtn.transform.localPosition = new Vector3 (100f, 26f, 0f);
		}
	}

	/// <summary>
	/// Raises the click button event.
	/// </summary>
	public void OnClickBtn()
	{
		switch (UIButton.current.name)
		{
		case "Playbutton_C":
		case "Playbutton_E":	
			// The clicked play button's collider is turned off so further taps during the 1 s
			// delay cannot schedule the scene change twice.
			UIButton.current.GetComponent<BoxCollider>().enabled = false;
			Common.PlaySoundEffect ("Common:003");
			Schedule.scheduleOnce(gameObject, (float a) =>
			{
				// A zero EnterMainScence count sends the player to role choosing (P022) first.
				// Otherwise the player goes straight to the main scene.
				if ( GameProgressData.EnterMainScence == 0 )
				{
					GotoScene(PageNumber.P022.ToString(), "LoadingScene");
				}
				else
				{
					GotoScene(PageNumber.Main.ToString(), "LoadingScene");
				}
                WJUtils.HideMoreGameButton();
            }, 1f);;
			break;
		case "button_video":
			Common.PlaySoundEffect ("Common:003");
			GotoScene(PageNumber.P025.ToString (), "LoadingScene");
			WJUtils.HideMoreGameButton ();
			break;
		case "button_voice":
			// The sprite chosen for the button follows the new mute state: "vomule02" when muted
			// and "vomule01" when sound is on.
			WJSound2D.Mute = !WJSound2D.Mute;
			voiceBtn.normalSprite = WJSound2D.Mute ? "P021_button_vomule02" : "P021_button_vomule01";
			voiceBtn.GetComponentInChildren<UISprite> ().spriteName = voiceBtn.normalSprite;
			break;
		case "button_store":
			Store.ShowMainStore();
			break;
		case "button_pri":
			Common.PlaySoundEffect ("Common:003");
			WJUtils.OpenURL ("http://kidsgames.example/?page_id=746");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Starts the dance.
	/// </summary>
	/// <param name="danLis">Dan lis.</param>
	protected void StartDance(List<int> danLis)
	{
		// With an empty list nothing dances, but the camera still starts.
		if (danLis.Count > 0) 
		{
			dance (danLis[princessDanceIndex],false);
		} 
		else 
		{
			Debug.LogWarning ("orderList is zero");
		}
		camManager.InitCamera ();
		camManager.Play (1);
	}

	/// <summary>
	/// Raises the dance event.
	/// </summary>
	/// <param name="index">Index.</param>
	public void dance(int index, bool reset = true)
	{
		// With reset true, the dance ends in idle through DesignCall. With reset false, the dance
		// ends in idle and then moves on to the next dance in danceList, which keeps the loop
		// going.
		if (reset) {
			mRole.PlayDance (index, DesignCall);
		} else {
			mRole.PlayDance (index, () => {
				Reset ();
                // The next dance is scheduled a moment later rather than called from inside the
                // completion callback of the one just finished.
                Schedule.scheduleOnce(gameObject, (float a) =>
                {
                    PrincessCompleteDance();
                },
                0.001f);
            });
			// Play Camera with switch
			if (index > 11 && index < 14) {
				int x = index == 12 ? 4 : 5;
				camManager.Play (x);
			} 
			else if (index > 4 && index < 12 && AnimationManager.curState == AnimationManager.TeamType.Formation1) {
				camManager.Play (3);
			}
		}
	}

	/// <summary>
	/// Princesses the complete dance.
	/// </summary>
	protected void PrincessCompleteDance()
	{
		// After the dances at list indices 1 and 5 (dances 2 and 7), the team formation changes
		// before the next dance begins.
		if (princessDanceIndex == 1 || princessDanceIndex == 5) {
			mRole.ChangeTeamType (() => {
				PrincessCom ();
			});
		}
		else {
			PrincessCom ();
		}
	}

	protected void PrincessCom()
	{
		princessDanceIndex++;
		if (princessDanceIndex < danceList.Count) {
			dance (danceList[princessDanceIndex],false);
		} else {
			// Wrapping to index 0 makes the title dance repeat without end.
			princessDanceIndex = 0;
			// repeatedly play
			dance (danceList[princessDanceIndex],false);
		}
	}

	/// <summary>
	/// Designs the call.
	/// </summary>
	protected void DesignCall()
	{
		mRole.ResetIdle ();
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	protected void Reset()
	{
		mRole.ResetIdle ();
	}
}
