using DG.Tweening;
using UnityEngine;

public class TitleCgScenes : PMiniGame
{

		protected GameObject Art_Root;
		protected GameObject UI_Root;

		protected CustomAnimator girlAni;
		protected CustomAnimator boyAni;

		/// <summary>
		/// textIndexArr, soundIndexArr, timeArr and whichOnePlat are parallel arrays indexed by
		/// line number 0 to 5. timeArr[i] is how long line i stays before the next one.
		/// </summary>
		protected string[] textIndexArr = {
				"01",
				"22",
				"02",
				"03",
				"23",
				"04"
		};

		protected int[] soundIndexArr = {
				1,
				2,
				3,
				4,
				5,
				6
		};

		protected float[] timeArr = new float[]{
				2.324f,
				2.586f,
				9f,
				1.959f,
				4.911f,
				3.5f
		};

		/// <summary>
		/// True makes the girl the speaker, with the girl camera and the name tag hidden. False
		/// makes it the boy.
		/// </summary>
		protected bool[] whichOnePlat = new bool[]{
				true,
				false,
				true,
				true,
				false,
				true
		};

		protected override PageNumber GetPageNum() {
				return PageNumber.P025;
		}

		protected NGUIEventDelegate maskDelegate;

		protected GameObject manNameObj;
		protected GameObject frame_lovetalk;

		protected override void SuperAwake() {
				base.SuperAwake ();

				AutoInitRightTopButton ();

				Art_Root = GameObject.Find ("Art");
				UI_Root = GameObject.Find ("UI Root");

				//girl
				girlAni = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "Quee").AddComponent <CustomAnimator> ();
				girlAni.gameObject.AddComponent <CgRole> ();
 
				//boy
				boyAni = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "CH_Man_02").AddComponent <CustomAnimator> ();

				maskDelegate = WJUtils.FindComponent<NGUIEventDelegate> (UI_Root, "mask");
				maskDelegate.OnSingleClick += OnClickJumpSpeak;

				// After 2 s, both models play show 8 and then fall back to show 100.
				RolePlay (8, () => {}, 2f);

				var black = maskDelegate.gameObject.GetComponentInChildren<UISprite> ();

				// After 2 s the overlay fades to transparent over 6 s, and only then are the
				// animators resumed.
				DOTween.To (() => black.alpha, al => black.alpha = al, 0f, 6f).OnComplete (() => {
						girlAni.ResumeAnimation ();
						boyAni.ResumeAnimation ();
				}).SetDelay (2f);

				Schedule.scheduleOnce (this.gameObject, (float a) => {
						Common.PlaySoundEffect ("P022:008");
				}, 1f);

				if (GameUtils.IsChinese ()) {
						timeArr [2] = 7f;
				} else {
						timeArr [2] = 8.6f;
				}
        
        

		}

		protected override void SuperStart() {
				base.SuperStart ();
				Schedule.scheduleOnce (this.gameObject, (float a) => {
						InitTalk ();
				}, 2f);
				
		}

		protected void RolePlay(int num, ED_Void callBack, float delay) {
				Schedule.scheduleOnce (this.gameObject, (float a) => {
						girlAni.PlayAnimation ("show", num, (CustomAnimator b) => {
								girlAni.PlayAnimation ("show", 100);
								if (callBack != null) {
										callBack ();
								}
						});
						boyAni.PlayAnimation ("show", num, (CustomAnimator c) => {
								boyAni.PlayAnimation ("show", 100);
						});
				}, delay);
		}

		protected void ResetIdle(CustomAnimator cus) {
				cus.Play ("idle");
				cus.PlayAnimation ("show", 100);
		}

		protected void InitTalk() {
				frame_lovetalk = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "frame_lovetalk");
				var keep = frame_lovetalk.GetComponent<KeepSideWidget> ();
				keep.MoveIn (0f, Ease.OutQuart, (KeepSideWidget k) => {
				}, 0f);
				manNameObj = WJUtils.FindGameObjectByNameInAllChildren (frame_lovetalk, "mrright01_000");
				ShowTalk ();
				CgCamera.Begin ();
		}

		protected int speakNum;

		protected void ShowTalk() {
				ShowLabel ("chat_0" + textIndexArr [speakNum]);
				Common.PlaySoundEffect ("P022:00" + soundIndexArr [speakNum]);
				RandomAnimation (speakNum);
				speakNum++;
        

				for (int i = 1; i < 6; i++) {
						var index = i;
						var time = ScheduleTime (i);
						Schedule.scheduleOnce (this.gameObject, (float a) => {
								ChangeContent (index);
						}, time);
				}
		}

		public void ChangeContent(int num) {
				if (num > 0) {
						Common.StopSoundEffect ("P022:00" + soundIndexArr [num - 1]);
				}
				Common.PlaySoundEffect ("P022:00" + soundIndexArr [num]);
				// The label is picked by speakNum, while the sound and the gesture are picked by
				// num. The two agree while lines run in order.
				ShowLabel ("chat_0" + textIndexArr [speakNum]);

				RandomAnimation (num);
				speakNum++;
		}

		public void RandomAnimation(int num) {
				if (num > 0) {
						if (whichOnePlat [num]) {
								CgCamera.Girl ();
								if (num != 2) {
										girlAni.GetComponent <MouthTip> ().CanSpeak = true;
								}
								var s = num == 2 ? 1 : Random.Range (11, 14);
								girlAni.PlayAnimation ("show", s, a => {
										girlAni.GetComponent <MouthTip> ().CanSpeak = false;
										Common.ShowParticles ("Particles/P001/P001_Lovebubble", UI_Root, 3f, false);
										ResetIdle (girlAni);
										if (num == 5) {
												AniamtionEnd ();
										}
								});
						} else {
								CgCamera.Boy ();
								boyAni.PlayAnimation ("show", Random.Range (11, 14), ResetIdle);
						}
						// The man's name tag is shown only while the boy speaks.
						manNameObj.SetActive (!whichOnePlat [num]);
				}
		}

		protected void OnClickJumpSpeak(NGUIEventDelegate sender) {
				if (speakNum < 1) {
						return;
				}
				if (speakNum < 6) {
						ResetIdle (girlAni);
						ResetIdle (boyAni);
						// Pending line changes are cancelled before the next line is shown at
						// once.
						Schedule.stopAllSchedule (this.gameObject); 
						ChangeContent (speakNum);
						for (int i = speakNum; i < 6; i++) {
								var index = i;
								var time = ScheduleTime (i, speakNum - 1);
								Debug.Log ("Index: " + i + "   time: " + time);
								Schedule.scheduleOnce (this.gameObject, (float a) => {
										ChangeContent (index);
								}, time);
						}
				} else {
						AniamtionEnd ();
				}
		}

		protected float ScheduleTime(int end, int start = 0) {
				float x = 0f;
				// An inverted range yields zero delay.
				if (end < start) {
						return 0f;
				}
				for (int i = start; i < end; i++) {
						x += timeArr [i];
				}
				
				return x;
		}

		protected override void OnClickNextBtn() {
				// Stopping the schedules keeps queued lines from firing after the scene change
				// begins.
				Schedule.stopAllSchedule (this.gameObject);
				Common.PlaySoundEffect ("Common:001");
				nextButton.SetActive (false);
				GotoScene (PageNumber.Main.ToString (), "LoadingScene");
		}

		protected void AniamtionEnd() {
				Schedule.scheduleOnce (this.gameObject, (float a) => {
						OnClickNextBtn ();
				}, 3f);
		}

		protected override void AutoInitLeftTopButton() {
		}

		protected void ShowLabel(string name) {
				var content = WJUtils.FindGameObjectByName (frame_lovetalk, "content");
				// Every direct child whose name starts with chat is hidden, so only the label
				// activated below stays visible.
				foreach (Transform child in content.transform) {
						if (child != content.transform && child.name.StartsWith ("chat")) {
								child.gameObject.SetActive (false);
						}
				}
				WJUtils.FindGameObjectByNameInAllChildren (content, name).SetActive (true);
		}
}
