/*
 * Runs a rhythm mini-game in which action icons fall down lanes and the player taps the matching
 * bottom button as each icon reaches its box. After loading, a difficulty dialog calls
 * ChooseDifficultyLevel, which picks that level's action templates and starts CountDown. CountDown
 * starts a 3-second visual countdown and, at the same moment, the ActionDown chain that spawns
 * each icon early enough to land on its template time. Taps go through CheckActionBtnClick to the
 * active icons, which report back through UpdateProgress to fill a three-star bar, and GameOver
 * rewards and scores the run. PauseGame and ResumGame freeze roles, icons, music and schedules,
 * and keep a running total of paused time that the spawn timing subtracts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class P006Scenes : PMiniGame
{
	/// <summary>
	/// 游戏难度
	/// </summary>
	public enum DifficultyLevel
	{
		/// <summary>
		/// The numbers match the level values the difficulty dialog passes to
		/// ChooseDifficultyLevel. The names are also compared with template Type and key strings,
		/// so renaming a member changes which templates are picked.
		/// </summary>
		Easy = 1,
		Normal = 2,
		Hard = 3
	}

	/// <summary>
	/// Chosen in ChooseDifficultyLevel. It selects the templates, the looping music key, the fall
	/// offset, the progress step and the body amount saved at game over.
	/// </summary>
	public DifficultyLevel mCurDiffcultyLevel = DifficultyLevel.Easy;


	/// <summary>
	/// Static, so any other class can read these flags. IsPause starts true in Init and is cleared
	/// only when GameStart runs or the game is resumed.
	/// </summary>
	public static  bool    IsPause;
	public static  bool    IsGameOver;
	protected GameObject Art_Root;
    protected GameObject UI_Root;
    protected Transform roleListTrans;

    /// <summary>
    /// Filled in Init with every child of the RoleList object that has a P006Role component.
    /// Children without one are skipped.
    /// </summary>
    protected List<P006Role> mRolesList;
	protected UIButton PauseBtn;
	protected HeartProgressBar mHeartProgressBar;
    protected GameObject mActionManagerGo;
	protected GameObject mEvaluate;
	protected GameObject mActionTop;
	protected GameObject mActionBottom;
	protected GameObject mActionBox;
    protected GameObject mCountDown;
	/// <summary>
	/// All action templates. mSelectedLevelAcitonList holds the subset for the chosen level, in
	/// list order, and ActionDown indexes it by spawn order.
	/// </summary>
	protected List<ActionTemplate> mActionTemplateList;
	protected List<ActionTemplate> mSelectedLevelAcitonList;
	protected float durationTime;
	protected int starCount;
    protected float downTime;
    protected UILabel mEncourageLabel;

    protected RandomIdleController randomIdleController;

    protected GameObject mGreatEffect;
    protected GameObject mBravoEffect;
    
	protected GameObject mCameraGo;
	/// <summary>
	/// Captured once in Init so that CameraMoveOriginPos can tween back to the scene's starting
	/// camera pose.
	/// </summary>
	protected Vector3 mOriginCameraPos;
	protected Vector3 mOriginCameraAngle;
	[Header("相机移动终点")]
	public Vector3 mTargetPosition;
	public Vector3 mTargetRotation;
	[Header("镜头移到终点所用时间")]
	public float mMoveTargetTime;
	[Header("镜头返回原位置所用时间")]
	public float mMoveOriginTime;

    /// <summary>
    /// Set in OnExit so the countdown tick sound is not started while the scene is closing.
    /// </summary>
    protected bool isQuitScene = false;

    #region  游戏暂停、继续相关

    /// <summary>
    /// Time.time at the last PauseGame. ResumGame adds the gap since then to pauseTimeAddUp, which
    /// ActionDown subtracts from elapsed time.
    /// </summary>
    protected float pauseRealTime;

    protected float resumeRealTime;

    protected float pauseTimeAddUp;

    #endregion

    #region 第一次进入游戏相关

    protected GameObject guideMask;


    #endregion

    /// <summary>
    /// Extra fall distance added to the lane height when computing how long an icon takes to reach
    /// its box. CountDown sets it per level.
    /// </summary>
    protected float offsetDistance;

    protected GameObject mLockObject;
	protected GameObject mCameraBtnGo;
	protected GameObject mHomeBtnGo;
	
	string[] idleAnimationArr = { "spec_1", "spec_2", "spec_3", "spec_4" };


#region 音符下落相关
    /// <summary>
    /// Spawn-timing state for ActionDown. It holds when the chain began, when the last step ran,
    /// the last scheduled delay, and how late the first step fired.
    /// </summary>
    protected float LastDownRealTime;

    protected float lastDelay;

    protected float startDownRealTime;

    protected float firstOffset;

    protected float firstDelay;
    
    protected float secondDownRealTime;

    #endregion

    /// <summary>
    /// Fraction of the star bar that has been filled. It is reset in ReplayerGame and is not
    /// clamped internally, so it can pass 1.
    /// </summary>
    private float progress;

    protected	bool isFirstActionEnter;
	protected	bool isCheckStart;

    protected override PageNumber GetPageNum()
	{
		return PageNumber.P006;
	}

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Init();
        AutoInitRightTopButton();
        AutoInitSnapShot();
    }

	protected override void SuperStart ()
	{
		base.SuperStart();
	}

    protected override void OnLoaded()
    {
        base.OnLoaded();

        // Waits one second after loading. On a first run it shows the guide, then always opens the
        // difficulty dialog, whose choice starts the game.
        Schedule.scheduleOnce(gameObject, (float a) =>
            {
                if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                {
                    FirstEnter();
                }
                DifficultyLevelSetting.ShowDifficultyLevelSetting(this, ChooseDifficultyLevel);
            }, 1);

        mCameraBtnGo = WJUtils.FindGameObjectByNameInAllChildren(mGameMenu, "Photo");
        // The photo button stays hidden during level choice and the countdown. GameStart shows it,
        // and ReplayerGame hides it again.
        mCameraBtnGo.SetActive(false);
        mHomeBtnGo = WJUtils.FindGameObjectByNameInAllChildren(mGameMenu, "Goback");
    }


    protected override void OnExit()
    {
        isQuitScene = true;
        base.OnExit();
    }

    protected override void SuperDestroy()
    {
        // Looks up the lock again in order to detach the handlers that Init attached. If the lock
        // object can no longer be found under Action_04, nothing is detached.
        mLockObject = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(mActionBottom, "Action_04"), "LockObject");
        if (mLockObject != null)
        {
            mLockObject.GetComponent<LockObject>().OnUnlockedBefore -= UnlockedBefore;
            mLockObject.GetComponent<LockObject>().OnUnlockedAfter -= UnlockedAfter;
        }
        base.SuperDestroy();
    }

    #region  初始化操作

    protected void Init()
	{
		// Starts paused so nothing treats the game as running until GameStart clears the flag
		// after the countdown.
		IsPause = true;
		IsGameOver = false;
		Art_Root = GameObject.Find ("Art");
		UI_Root = GameObject.Find ("UI Root");

        mActionManagerGo = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ActionManager");
        mActionTop = WJUtils.FindGameObjectByName(mActionManagerGo, "ActionTop");

        mActionBottom = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ActionBottom");
        // Hidden until GameStart, so the tap buttons cannot be used during the countdown.
        mActionBottom.SetActive(false);
        mActionBox = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "ActionBox");


        mRolesList = new List<P006Role>();
        roleListTrans = WJUtils.FindGameObjectByName(Art_Root, "RoleList").transform;
        for (int i = 0; i < roleListTrans.childCount; i++)
        {
            if (roleListTrans.GetChild(i).GetComponent<P006Role>() != null)
            {
                mRolesList.Add(roleListTrans.GetChild(i).GetComponent<P006Role>());
            }
        }
        mHeartProgressBar = WJUtils.FindComponent<HeartProgressBar>(UI_Root, "HeartProgressBar");

        PauseBtn = WJUtils.FindComponent<UIButton>(UI_Root, "PauseButton");
        PauseBtn.gameObject.SetActive(false);

        PauseBtn.onClick.Add(new EventDelegate(OnClickPause));

        mEvaluate = WJUtils.FindGameObjectByName(UI_Root, "Evaluate");


        mCountDown = WJUtils.FindGameObjectByNameInAllChildren(UI_Root,"CountDown");

		mActionTemplateList = ActionTemplate.Lis();
		mSelectedLevelAcitonList = new List<ActionTemplate> ();


		// Every bottom child whose name contains "Action" routes its touch-begin to
		// OnNGUIEventTouchBegin. Each of these children must carry an NGUIEventDelegate.
		for (int i =0;i < mActionBottom.transform.childCount; i++) {
			if (mActionBottom.transform.GetChild (i).name.Contains ("Action")) {
				mActionBottom.transform.GetChild (i).GetComponent<NGUIEventDelegate>().OnTouchBegin += OnNGUIEventTouchBegin;
			}
		}
		
		mEncourageLabel = WJUtils.FindComponent<UILabel>(UI_Root, "EncourageLabel");
        mEncourageLabel.gameObject.SetActive(false);


        randomIdleController = gameObject.GetComponent<RandomIdleController>();
        // The controller raises OnTrigger to start a random idle variation. GoBackNormalIdle
        // re-enables the controller once the variation ends.
        randomIdleController.OnTrigger += RandomAnimation;
		mGreatEffect = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "GreatEffect");
		mBravoEffect = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "BravoEffect");
        
		mCameraGo = WJUtils.FindGameObjectByName (Art_Root, "Camera");
		mOriginCameraPos = mCameraGo.transform.localPosition;
		mOriginCameraAngle = mCameraGo.transform.localEulerAngles;

        guideMask = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "P006Guide");

        // The Action_04 button can hold a lock. Its unlock flow pauses the game before it starts
        // and resumes it afterwards, through the two handlers below.
        mLockObject = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(mActionBottom, "Action_04"), "LockObject");
        if (mLockObject != null)
        {
            mLockObject.GetComponent<LockObject>().OnUnlockedBefore += UnlockedBefore;
            mLockObject.GetComponent<LockObject>().OnUnlockedAfter += UnlockedAfter;
        }
	}

	protected void UnlockedBefore()
	{
        Debug.Log(" <color=red> UnlockedBefore   </color> ");
        // The guard stops a second PauseGame from overwriting pauseRealTime, which would lose part
        // of the paused time added up on resume.
        if (!IsPause)
        {
            PauseGame();
        }
    }

	protected void UnlockedAfter()
	{
        Debug.Log(" <color=red> UnlockedAfter   </color> ");
        // Resumes only while paused. Any pause in effect, whatever started it, is ended here.
        if (IsPause)
        {
            ResumGame();
        }
    }

	protected override void OnNotifySnapshotBefore ()
	{
		base.OnNotifySnapshotBefore();
        PauseGame();

		// A conversation dialog left open is hidden while a snapshot is taken, and shown again
		// when the snapshot closes.
		GameObject conversationDialog = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "ConversationDialog(Clone)");
		if (conversationDialog != null && conversationDialog.activeSelf)
		{
			conversationDialog.SetActive (false);
		}
	}

	protected override void OnNotifySnapshotClose()
	{
		base.OnNotifySnapshotClose();
        ResumGame();

		GameObject conversationDialog = WJUtils.FindGameObjectByNameInAllChildren (UI_Root, "ConversationDialog(Clone)");
		if (conversationDialog != null && conversationDialog.activeSelf == false)
		{
			conversationDialog.SetActive (true);
		}
	}

	public void CameraMoveTargetPos()
	{
		mCameraGo.transform.DOLocalRotate (mTargetRotation, mMoveTargetTime);
		mCameraGo.transform.DOLocalMove (mTargetPosition, mMoveTargetTime);
		// Tweens the position, the rotation and the camera field of view together, zooming to 20
		// over the same duration.
		DOTween.To(()=> mCameraGo.GetComponent<Camera>().fieldOfView, aa => mCameraGo.GetComponent<Camera>().fieldOfView = aa , 20, mMoveTargetTime);
	}

	public void CameraMoveOriginPos()
	{
		mCameraGo.transform.DOLocalRotate (mOriginCameraAngle, mMoveOriginTime);
		mCameraGo.transform.DOLocalMove (mOriginCameraPos, mMoveOriginTime);
		// Returns to the pose saved in Init and restores a field of view of 35.
		DOTween.To(()=> mCameraGo.GetComponent<Camera>().fieldOfView, aa => mCameraGo.GetComponent<Camera>().fieldOfView = aa , 35, mMoveOriginTime);
	}


	protected void RandomAnimation()
	{
		Debug.Log ("<color=green>RandomAnimation</color>");
		for (int i = 0; i < mRolesList.Count; i++)
		{
			// Only roles currently in their plain Idle state on layer 0 get a variation, so roles
			// in other animations are left alone.
			if (mRolesList[i].OldAnimatorEntity.IsPlaying ("Idle", 0))
			{
				string animationName = idleAnimationArr[WJUtils.RandomInt(idleAnimationArr.Length)];
				mRolesList [i].OldAnimatorEntity.PlayAnimation (animationName);
				// A handler is added for each variation played. GoBackNormalIdle removes it again
				// when the animation completes, so handlers do not pile up.
				mRolesList [i].OldAnimatorEntity.OnAnimationCompletedWithGameObejct += GoBackNormalIdle;
			}
		}
	}

	protected void GoBackNormalIdle(GameObject go)
	{
		// Detaches itself first so this completion runs the Idle return only once, then switches
		// back to Idle.
		go.GetComponent<AnimatorEntity> ().OnAnimationCompletedWithGameObejct -= GoBackNormalIdle;
        go.GetComponent<AnimatorEntity>().PlayAnimation("Idle");
        randomIdleController.isEnable = true;
	}

	protected void ChooseDifficultyLevel(int level)
	{
       
		WJSound2D.PauseBackgroundMusic ();
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
		{
			FirstEnterAfter();

		}
		// 0 is treated as Easy. Any value other than 0 to 3 leaves the previous level unchanged.
		if (level == 1 || level == 0)
		{
			mCurDiffcultyLevel = DifficultyLevel.Easy;
		}
		else if (level == 2)
		{
			mCurDiffcultyLevel = DifficultyLevel.Normal;
		}
		else if (level == 3)
		{
			mCurDiffcultyLevel = DifficultyLevel.Hard;
		}

		for (int i = 0; i < mActionTemplateList.Count; i++)
		{
			// Keeps templates whose Type equals the level name, for example "Normal". The template
			// keyed with the level name plus "00" is left out, because ActionDown reads it
			// separately as the end-of-song marker.
			if (mActionTemplateList [i].Type == mCurDiffcultyLevel.ToString() && mActionTemplateList[i].key != (mCurDiffcultyLevel.ToString() + "00")) {
				Debug.Log ("mActionTemplateList[i].key     ================================= " + mActionTemplateList [i].key);
				mSelectedLevelAcitonList.Add (mActionTemplateList [i]);
			}
		}

        CountDown();
    }

    protected void OnClickPause()
	{
		PauseGame();
		// While the pause dialog is open, the photo and home buttons are made unclickable. The
		// dialog callback resumes the game and restores them.
		mCameraBtnGo.GetComponent<BoxCollider> ().enabled = false;
		mHomeBtnGo.GetComponent<BoxCollider> ().enabled = false;

        IsPause = true;

		PauseDialog.ShowDialog (this, (int a) => {
			ResumGame();
			mCameraBtnGo.GetComponent<BoxCollider> ().enabled = true;
			mHomeBtnGo.GetComponent<BoxCollider> ().enabled = true;
		});

    }

	protected void ShowNextbtn()
	{
		nextButton.SetActive (true);
	}
	protected override void OnClickNextBtn()
	{
		// On the first run, Next goes straight to the Main scene through the loading scene and
		// marks the first-run progress value as 6.
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
			GotoScene("Main", "LoadingScene");
			GameProgressData.FirstTime = 6;
		}
		else {
			base.OnClickNextBtn();
		}
	}


    protected void ShowPauseBtn()
    {
		PauseBtn.gameObject.SetActive(true);
	}
	protected void HidePauseBtn()
	{
		PauseBtn.gameObject.SetActive(false);
    }

    protected void PauseGame()
    {
		IsPause = true;
        // Records Time.time so ResumGame can measure how long the game stayed paused.
        pauseRealTime = Time.time;
        
        for ( int i = 0;i < mRolesList.Count;i++)
		{
			mRolesList[i].Pause();
		}
		// Each child of mActionTop is a lane, and each of its children is a falling ActionItem.
		// Every item must have that component.
		if (mActionManagerGo.transform.childCount > 0)
		{
			for (int i = 0;i < mActionTop.transform.childCount; i++)
			{
				foreach(Transform child in mActionTop.transform.GetChild(i))
				{
					child.GetComponent<ActionItem> ().Pause ();
				}
			}
		}
		// Pauses the looping music started in CountDown for the current level.
		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			Common.PauseEffect ("P006:006");
			break;
		case DifficultyLevel.Normal:
			Common.PauseEffect ("P006:007");
			break;
		case DifficultyLevel.Hard:
			Common.PauseEffect ("P006:008");
			break;
		}

        // Halts every scheduled callback on this object, including the pending ActionDown steps,
        // the collider re-enables and the star fly-out.
        Schedule.pauseAllSchedule(gameObject);
    }

	protected void ResumGame()
	{
		IsPause = false;
        resumeRealTime = Time.time;

        // Adds up the paused span. For example, paused at 12 and resumed at 15 adds 3 seconds,
        // which ActionDown then removes from elapsed time.
        pauseTimeAddUp += resumeRealTime - pauseRealTime;

		for (int i = 0;i < mRolesList.Count;i++)
		{
			mRolesList[i].Resume();
		}
		if (mActionManagerGo.transform.childCount > 0)
		{
			for (int i = 0;i < mActionTop.transform.childCount; i++)
			{
				foreach(Transform child in mActionTop.transform.GetChild(i))
				{
					child.GetComponent<ActionItem> ().Remuse ();
				}
			}
		}
		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			Common.ResumeEffect ("P006:006");
			break;
		case DifficultyLevel.Normal:
			Common.ResumeEffect ("P006:007");
			break;
		case DifficultyLevel.Hard:
			Common.ResumeEffect ("P006:008");
			break;
		}
		Schedule.resumeAllAction (gameObject);
	}

	#endregion


	/// <summary>
	/// Restarts the level's music loop from the beginning. Any copy already playing is stopped
	/// first.
	/// </summary>
	protected void CountDown()
	{
		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			if (Common.IsPlaySoundEffect ("P006:006"))
			{
				Common.StopSoundEffect ("P006:006");
			}
			Common.PlaySoundEffect ("P006:006", 0f, true, 1f, false, null);
			break;
		case DifficultyLevel.Normal:
			if (Common.IsPlaySoundEffect ("P006:007"))
			{
				Common.StopSoundEffect ("P006:007");
			}
			Common.PlaySoundEffect ("P006:007", 0f, true, 1f, false, null);
			break;
		case DifficultyLevel.Hard:
			if (Common.IsPlaySoundEffect ("P006:008"))
			{
				Common.StopSoundEffect ("P006:008");
			}
			Common.PlaySoundEffect ("P006:008", 0f, true, 1f, false, null);
			break;
		}
       
        Debug.Log("<color=green>   Time.time   ====  </color>" + Time.time);
        mActionBox.SetActive (true);
		mCountDown.SetActive (true);
		// Both start together. The visual 3-2-1 ends with GameStart after about 3 seconds, while
		// the first icon is already scheduled so that it lands on its template time.
		CountDownChange (3);
		ActionDown (0);
        // Cleared for the new run. ActionDown(0) does not read this total, so it is reset here
        // after that call.
        pauseTimeAddUp = 0;

		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			offsetDistance = 0.3f;
			break;
		case DifficultyLevel.Normal:
			offsetDistance = 0.8f;
			break;
		case DifficultyLevel.Hard:
			offsetDistance = 0.8f;
			break;
		}

		isCheckStart = true;
    }


    /// <summary>
    /// Counts down by recursion through the tween's OnComplete. Each index shows sprite
    /// "countdown0" plus the index and shrinks from scale 2 to 1 over one second. When index
    /// reaches 0 the counter is hidden and GameStart runs.
    /// </summary>
    protected void CountDownChange(int index)
	{
		if (index == 0) {
			mCountDown.SetActive (false);
            GameStart();
            return;
		}
        if (!isQuitScene)
        {
            Common.PlaySoundEffect("Common:006");
        }
		UISprite numIcon = mCountDown.GetComponent<UISprite> ();
		numIcon.spriteName = "countdown0" + index;
		mCountDown.transform.localScale = Vector3.one * 2;
		DOTween.To (() => mCountDown.transform.localScale, x => mCountDown.transform.localScale = x, Vector3.one, 1).SetEase(Ease.OutBack).OnComplete(()=>{CountDownChange((index - 1));});
	}

	protected void GameStart()
	{
		
        // On a replay the pause button was hidden, so it is shown again here.
        if(!PauseBtn.gameObject.activeSelf)
        {
            ShowPauseBtn();
        }

		mCameraBtnGo.SetActive (true);
		IsPause = false;
        randomIdleController.isEnable = true;

        durationTime = 0;

		// On the first run, every bottom button and the lock start untappable.
		// OnFirstActionIconEnterInClickEvent turns them back on once the guided tap has happened.
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
			WJUtils.FindGameObjectByNameInAllChildren (mActionBottom, "LockObject").GetComponent<BoxCollider>().enabled = false;
			for (int i = 0; i < mActionBottom.transform.childCount; i++) {
				if (mActionBottom.transform.GetChild (i).name.Contains ("Action")) {
					mActionBottom.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
				}
			}
		} 


        mActionBottom.SetActive(true);
    }

    protected void CreateActionItem(int index)
	{
        Debug.Log("<color=yellow>CreateActionItem      </color>" + index);
        GameObject actionBottom04 = WJUtils.FindGameObjectByName(mActionBottom, "Action_04");
        Debug.Log("<color=red> actionBottom04    ======   </color> " + actionBottom04.name);
        // While a lock object sits under Action_04, that button's collider stays off. Once the
        // lock object is gone, the collider is turned back on.
        if (WJUtils.FindGameObjectByNameInAllChildren(actionBottom04, "LockObject") != null)
		{
            Debug.Log("actionBottom04 have LockObject ");
            actionBottom04.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
            Debug.Log("actionBottom04 dont have LockObject ");
            actionBottom04.GetComponent<BoxCollider>().enabled = true;
        }

        if (mSelectedLevelAcitonList[index].Icon != string.Empty)
		{		
			// An Icon holding several names separated by '|' spawns one item per name. Each item
			// goes into the lane named "Action_" plus the text after the name's first '_', so
			// "a_02|b_05" fills lanes Action_02 and Action_05.
			if (mSelectedLevelAcitonList[index].Icon.Contains ("|"))
			{
				string[] iconArr = mSelectedLevelAcitonList[index].Icon.Split('|');
				for (int i =0; i < iconArr.Length; i++)
				{
					string side = "Action_" + iconArr [i].Split ('_') [1];
					ActionItem.Create(this, WJUtils.FindGameObjectByName(mActionTop, side), mSelectedLevelAcitonList[index].Speed, iconArr[i], false);
				}
			}
			else
			{
				string iconName = mSelectedLevelAcitonList[index].Icon;
				string side = "Action_" + iconName.Split ('_') [1];

				// On the first run, the second icon is created with its pause flag set. When it
				// arrives, FirstActionIconEnterIn pauses the game and shows the tap guide.
				if(Singleton<GameProgressData>.Instance.IsFirstRunMainScene() && index == 1)
				{
                    ActionItem.Create(this, WJUtils.FindGameObjectByName(mActionTop, side), mSelectedLevelAcitonList[index].Speed, iconName,true,FirstActionIconEnterIn);
				}
				else
				{
					ActionItem.Create(this, WJUtils.FindGameObjectByName(mActionTop, side), mSelectedLevelAcitonList[index].Speed, iconName);
				}
			
			}
		}

		// When the first icon spawns on a first run, the finger hint is prepared on the bottom
		// button of the second icon's lane. This needs at least two selected templates.
		if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene() && index == 0)
		{
			string iconName1 = mSelectedLevelAcitonList[1].Icon;
			string side1 = "Action_" + iconName1.Split ('_') [1];

			GameObject bottomIcon = WJUtils.FindGameObjectByName (mActionBottom, side1);
            Debug.Log("bottomIcon ============== " + bottomIcon);
            GameObject fingerGo = WJUtils.FindGameObjectByNameInAllChildren (bottomIcon, "finger");
			FingerTip comp = fingerGo.GetComponent<FingerTip> ();
			if (comp == null) {
				comp = fingerGo.AddComponent<FingerTip> ();
			}
			comp.gameObject.name = "finger";
			comp.transform.localPosition = Vector3.zero;
		}
	}

	protected void ActionDown(int index)
	{
		if (index == 0) {
            // The fall time equals the fall distance divided by speed. The distance runs from the
            // top of the first lane down to the first box, plus offsetDistance. For example, a
            // distance of 1.7 plus 0.3, at speed 1, gives 2 seconds.
            downTime = (mActionTop.transform.GetChild(0).position.y - mActionBox.transform.GetChild(0).position.y + offsetDistance) / mSelectedLevelAcitonList[0].Speed; ;
            Debug.Log("downTime   =============== " + downTime);
            float scheduleTime = GameUtils.StringToTime (mSelectedLevelAcitonList [0].Time) - downTime;
            // If the icon's target time is 5, the spawn is scheduled at 5 − 2 = 3 seconds. Targets
            // earlier than the fall time spawn at once, so those icons land late.
            scheduleTime = scheduleTime <= 0 ? 0 : scheduleTime;
			Schedule.scheduleOnce (gameObject, (float time) => {
				CreateActionItem(index);
                ActionDown(index + 1);

            }, scheduleTime);
            lastDelay = scheduleTime;
            firstDelay = scheduleTime;
            LastDownRealTime = Time.time;
            startDownRealTime = Time.time;
        } else if (index < mSelectedLevelAcitonList.Count) {
            // This local downTime hides the field of the same name and uses the current template's
            // speed.
            float lastDownTime = (mActionTop.transform.GetChild(0).position.y - mActionBox.transform.GetChild(0).position.y + offsetDistance) / mSelectedLevelAcitonList[index - 1].Speed;
            float downTime = (mActionTop.transform.GetChild(0).position.y - mActionBox.transform.GetChild(0).position.y + offsetDistance)/ mSelectedLevelAcitonList[index].Speed;
            if (index == 1)
            {
                // This measures, once, how late the first scheduled step fired beyond its planned
                // delay, net of pauses.
                firstOffset = Time.time - LastDownRealTime  - pauseTimeAddUp - lastDelay;
            }
          
            // Compares how much unpaused time has passed since the chain began with when the
            // previous icon was meant to be spawned. On time, this comes to 0. For example, with
            // the chain started at 10, the first step running at 13, a fall time of 2 and a
            // previous target of 5: 3 + 2 − 5 = 0.
            float offsetTime = (Time.time - startDownRealTime + downTime - GameUtils.StringToTime(mSelectedLevelAcitonList[index - 1].Time) + firstOffset - pauseTimeAddUp );
            LastDownRealTime = Time.time;
            float scheduleTime = GameUtils.StringToTime(mSelectedLevelAcitonList[index].Time) - GameUtils.StringToTime(mSelectedLevelAcitonList[index - 1].Time);
            
            Schedule.scheduleOnce(gameObject, (float time) => {
                CreateActionItem(index);
                ActionDown(index + 1);
            }, scheduleTime - offsetTime);
            lastDelay = scheduleTime;
        } else if (index == mSelectedLevelAcitonList.Count)
        {
			// This step runs after the last icon has been spawned. It clears any remaining
			// schedules and then times GameOver from the end-marker template.
			Schedule.stopAllSchedule (gameObject);
			float lastDownTime = (mActionTop.transform.GetChild(0).position.y - mActionBox.transform.GetChild(0).position.y)/ mSelectedLevelAcitonList[mSelectedLevelAcitonList.Count - 1].Speed;

            // The wait is the end template's time minus the last spawn moment, meaning the last
            // target time less its fall time. This fall time leaves out offsetDistance.
            float scheduleTime = GameUtils.StringToTime(ActionTemplate.Tem(mCurDiffcultyLevel.ToString() + "00").Time)  - (GameUtils.StringToTime(mSelectedLevelAcitonList[mSelectedLevelAcitonList.Count - 1].Time) - lastDownTime) ;
            Schedule.scheduleOnce (gameObject, (float time) =>{
				
            	GameOver();

            }, scheduleTime);
        }
	}


	protected bool IsActionItemDowning(Transform  actionParent)
	{
		// Returns false for an empty lane. Otherwise it returns true as soon as it finds a child.
		if (actionParent.childCount == 0) {
			return false;
		}
		for (int i = 0; i < actionParent.childCount; i++) {
			if (actionParent.GetChild (i)) {
				return true;
			}
		}
		return false;
	}

    protected void GameOver()
	{
		Schedule.stopAllSchedule (gameObject);
        mActionBox.SetActive (false);
		mActionBottom.SetActive (false);
		Debug.Log ("starCount ========= " + starCount);
        HidePauseBtn();
        HideEncourage();
        mHeartProgressBar.StopGeneralEffect();
        // One, two and three stars each give one reward heart. Zero stars give none, and only
        // three stars also send the win event.
        if (starCount == 0)
        {
			
        }
		else if(starCount == 1)
		{
			Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
        }
        else if (starCount == 2)
        {
            Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
        }
        else if (starCount == 3)
        {
			WJUtils.UmengEvent("gameWin006",new string[]{"progress_star_"});
            Singleton<GameProgressData>.Instance.ChangeRewardHeart(1);
		}
		// Saves a body amount that depends on the level: 30 for Easy, 40 for Normal, 60 for Hard.
		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			Singleton<GameProgressData>.Instance.SaveBody (30);
			break;
		case DifficultyLevel.Normal:
			Singleton<GameProgressData>.Instance.SaveBody (40);
			break;
		case DifficultyLevel.Hard:
			Singleton<GameProgressData>.Instance.SaveBody (60);
			break;
		default:
			break;	
		}
		if(Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
		{
			GameProgressData.FirstTime = 6;
		}
            

        // The score dialog continues to the conversation dialog, or replays through ReplayerGame.
        ScoreDialog.ShowDialog(this,() => {ShowConversationDialog();}, ReplayerGame, starCount);
    }

	protected void ReplayerGame()
	{
        mHeartProgressBar.ResetProgressBar();
        HidePauseBtn();
        progress = 0;
        starCount = 0;
        pauseTimeAddUp = 0;
        mCameraBtnGo.SetActive (false);
		// Each child of mActionBox is a box, and all of its children are destroyed before the next
		// run.
		for (int i = 0; i < mActionBox.transform.childCount; i++) {
			foreach (Transform child in mActionBox.transform.GetChild (i)) {
				Destroy (child.gameObject);
			}
		}
		if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
			for (int i = 0; i < mActionBottom.transform.childCount; i++) {
				if (mActionBottom.transform.GetChild (i).gameObject.GetComponent<BoxCollider> () != null) {
					mActionBottom.transform.GetChild (i).gameObject.GetComponent<BoxCollider> ().enabled = true;
				}
			}
		}

		// Replays at the same level with the same selected templates, so no new difficulty choice
		// is made.
		CountDown ();
	} 

    protected void ShowConversationDialog()
    {
        ConversationDialog comp = null;
        // Both counters go up each time the conversation dialog opens after a run.
        Singleton<GameProgressData>.Instance.AddEnterP006SceneCount();
		Singleton<GameProgressData>.Instance.AddEnterP006Score();
        comp = ConversationDialog.ShowDialog(this, (int a) => 
            {
                if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                {
                    GotoScene("Main", "LoadingScene");
                }
            },
            ScenenNum, 
            (int a) => 
            {
                if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
                {
                    Common.PlaySoundEffect("P000:008");
                }
            }, true);
    }



    protected void OnNGUIEventTouchBegin(NGUIEventDelegate sender)
	{
		bool actionInView = false;
		// Turns off the tapped button's collider at once so repeated touches are ignored.
		// CheckActionBtnClick turns it back on 0.2 seconds later.
		sender.GetComponent<BoxCollider> ().enabled = false;

		string btnName = sender.name;

		switch (btnName) {
		case "Action_01":
		case "Action_02":
		case "Action_03":
		case "Action_04":
		case "Action_05":					
		case "Action_06":					
		case "Action_07":					
            StartCoroutine(CheckActionBtnClick(btnName,actionInView,sender));
            break;

		default:
			break;
		}
        
    }

    IEnumerator CheckActionBtnClick(string btnName,bool actionInView,NGUIEventDelegate sender)
    {
        // Waits one frame before judging the tap.
        yield return null;
       
            // Uses Schedule rather than a plain delay, so while the game is paused the button
            // stays disabled until the game resumes.
            Schedule.scheduleOnce(gameObject, (float aa) =>
            {
                SetButtonColliderBoxEnable(sender);
            }, 0.2f);
        GameObject actionParent = WJUtils.FindGameObjectByName(mActionTop, btnName);
        for (int i = 0; i < actionParent.transform.childCount; i++)
        {

            // Only active icons in the tapped lane are judged, and every such icon is judged on
            // the same tap.
            if (actionParent.transform.GetChild(i).gameObject.activeSelf)
            {
                actionInView = true;
                // Tapping the guided first-run icon clears its flag and ends the guide, which
                // resumes the game before the icon is judged.
                if (actionParent.transform.GetChild(i).gameObject.GetComponent<ActionItem>().firstPauseIcon)
                {
                    OnFirstActionIconEnterInClickEvent();
                    actionParent.transform.GetChild(i).gameObject.GetComponent<ActionItem>().firstPauseIcon = false;
                }
                actionParent.transform.GetChild(i).gameObject.GetComponent<ActionItem>().JudgeGameRewards();
            }
        }
        // If the tapped lane has no active icon, only a sound is played and progress does not
        // change.
        if (!actionInView)
        {
           Common.PlaySoundEffect("P006:003");
        }       
    }

    protected void SetButtonColliderBoxEnable(NGUIEventDelegate sender)
    { 
        sender.GetComponent<BoxCollider>().enabled = true;
    }

    public void UpdateProgress(int rewardsType)
	{
       
        ShowEncourage(rewardsType);
		switch (mCurDiffcultyLevel) {
		case DifficultyLevel.Easy:
			// Each reported hit adds a fixed step of 1 divided by the selected count, less 10, 6
			// or 3 depending on the level. On Hard with 7 templates, the step is 0.25.
			progress += 1.0f / (mSelectedLevelAcitonList.Count - 10);
			break;
		case DifficultyLevel.Normal:
			progress += 1.0f / (mSelectedLevelAcitonList.Count - 6);
			break;
		case DifficultyLevel.Hard:
			progress += 1.0f / (mSelectedLevelAcitonList.Count - 3);
			break;
		default:
			break;
		}

        // The bar display is clamped to the range 0 to 1, while progress itself keeps growing.
        mHeartProgressBar.ChangeValue(Mathf.Clamp(progress,0,1));

        // Only the branch for the highest threshold reached runs. A heart counts as a star only
        // while it still shows "progress_star02", so each heart adds at most one star. Tracing
        // Hard with a step of 0.25: the second hit reaches 0.5 and lights Heart00, the third
        // reaches 0.75 and lights Heart01, and the fourth reaches 1.0 and lights Heart02.
        if ( progress >= 1)
        {
       
            Debug.Log("progress >= 0.3f");
            GameObject heart02 = WJUtils.FindGameObjectByName(mHeartProgressBar.gameObject, "Heart02");
            if (heart02.GetComponent<UISprite>().spriteName == "progress_star02")
            {
                heart02.GetComponent<UISprite>().spriteName = "progress_star01";
                heart02.transform.GetChild(0).gameObject.SetActive(true);
                heart02.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                starCount++;
            }
        }
        else if ( progress >= 0.7f)
        {
            Debug.Log("progress >= 0.7f");
            GameObject heart01 = WJUtils.FindGameObjectByName(mHeartProgressBar.gameObject, "Heart01");
            if (heart01.GetComponent<UISprite>().spriteName == "progress_star02")
            {
                heart01.GetComponent<UISprite>().spriteName = "progress_star01";
                heart01.transform.GetChild(0).gameObject.SetActive(true);
                heart01.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                starCount++;
            }
        }
        else if ( progress >= 0.3f)
        {
            Debug.Log("progress >= 1.0f");
            GameObject heart00 = WJUtils.FindGameObjectByName(mHeartProgressBar.gameObject, "Heart00");
            if (heart00.GetComponent<UISprite>().spriteName == "progress_star02")
            {
                // The fly-out animation plays only when the first heart is lit.
                GameFinishFlyStar();
                heart00.GetComponent<UISprite>().spriteName = "progress_star01";
                heart00.transform.GetChild(0).gameObject.SetActive(true);
                heart00.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                starCount++;
            }
        }
	}
	private void ShowEncourage(int rewardsType)
    {
        switch (rewardsType)
        {
            // Types 2 and 3 restart the "great" particles, and type 4 restarts the "bravo"
            // particles. Other types show only the label.
            case 2:
            case 3:
                for (int i = 0; i < mGreatEffect.transform.childCount; i++)
                {
                    if (mGreatEffect.transform.GetChild(i).GetComponent<ParticleSystem>().isPlaying)
                    {
                        mGreatEffect.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                    }
                    mGreatEffect.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                }
                break;
            case 4:
			for (int i = 0; i < mBravoEffect.transform.childCount; i++)
				{
                    if (mBravoEffect.transform.GetChild(i).GetComponent<ParticleSystem>().isPlaying)
                    {
                        mBravoEffect.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                    }
                    mBravoEffect.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                }
                break;
        }
        if (!Common.IsPlaySoundEffect("P006:001")) {
            Common.PlaySoundEffect("P006:001");
		}
		
        // The label text key is "reward_00" followed by rewardsType − 1, so type 4 reads
        // "reward_003".
        string reward = "reward_00" + (rewardsType-1);
        HideEncourage();
        mEncourageLabel.gameObject.SetActive(true);
        mEncourageLabel.transform.localScale = Vector3.zero;
        // The label pops in over 0.5 seconds, holds for 1 second, shrinks over 0.4 seconds, and is
        // then hidden.
        mEncourageLabel.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            mEncourageLabel.transform.DOScale(Vector3.zero, 0.4f).SetDelay(1).SetEase(Ease.InBack).OnComplete(()=> 
            {
                mEncourageLabel.gameObject.SetActive(false);
            });
        });
        mEncourageLabel.text = StringsTemplate.Tem(reward).text;
    }

    private void HideEncourage()
    {
        // Kills tweens still running on the label, so an earlier pop-up's completion cannot hide
        // the label that is about to be shown.
        mEncourageLabel.transform.DOKill(false);
        mEncourageLabel.transform.DORestart(true);
        mEncourageLabel.gameObject.SetActive(false);
    }

    public void RolesPlayEnd()
	{
		for (int i = 0; i < mRolesList.Count; i++)
		{
			mRolesList[i].PlayAnimation ("End_a");
		}
	}

    protected void GameFinishFlyStar()
    {
        // The fly-out is driven by nested schedules. After 2.6 seconds the star appears, 0.3
        // seconds later it flies to the home button, and fly_1 follows after a further 0.5 seconds
        // plus a tween delay of 0.5 seconds. Because these are schedules, PauseGame also holds
        // them.
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "general_GameStar_flyout").SetActive(true);
		GameObject star = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly");
		GameObject fly_01 = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "fly_1");
		GameObject home = WJUtils.FindGameObjectByName(mGameMenu, "Goback");
        Common.PlaySoundEffect("Common:031");
		Schedule.scheduleOnce(gameObject, (float a) =>
			{
				star.SetActive(true);
				Schedule.scheduleOnce(gameObject, (float c) =>
					{
						star.transform.DOMove(home.transform.position,1.0f).SetEase(Ease.Linear);
						fly_01.SetActive(true);
						Schedule.scheduleOnce(gameObject, (float b) =>
							{
								fly_01.transform.DOMove(home.transform.position,1.0f).SetEase(Ease.Linear).SetDelay(0.5f);
							},0.5f);
					},0.3f);
			},2.6f);
      
    }

    protected void FirstEnter()
    {
        guideMask.SetActive(true);
        // Places the guide mask at its fixed opening position and starts the finger hint.
        guideMask.transform.localPosition = new Vector3(-266, -8, 0);
        FingerTip fingerTip =  WJUtils.FindGameObjectByName(guideMask.gameObject, "finger").GetComponent<FingerTip>();
        fingerTip.EnableTip = true;
    }

    protected void FirstEnterAfter()
    {
        // Hides the opening guide and its finger once a difficulty has been chosen.
        guideMask.SetActive(false);
        guideMask.transform.localPosition = new Vector3(-266, -8, 0);
        FingerTip fingerTip = WJUtils.FindGameObjectByName(guideMask.gameObject, "finger").GetComponent<FingerTip>();
        fingerTip.EnableTip = false;
        fingerTip.gameObject.SetActive(false);
    }

    protected void FirstActionIconEnterIn(string firstActionName)
    {
        // Runs when the guided second icon arrives. The game pauses and the tap guide is shown
        // until OnFirstActionIconEnterInClickEvent undoes it.
        PauseGame();
        guideMask.SetActive(true);
        WJUtils.FindGameObjectByName(guideMask.gameObject, "back").SetActive(true);
        WJUtils.FindGameObjectByName(guideMask.gameObject, "back").transform.localPosition = new Vector3(-1200, -600, 0);
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "talk_036").SetActive(true);

        FingerTip fingerTip = WJUtils.FindComponent<FingerTip>(mActionBottom, "finger");
        fingerTip.EnableTip = true;
        // Raises the bottom panel's depth to 16 so its buttons draw above the guide mask and can
        // be tapped. The value is restored to 3 afterwards.
        mActionBottom.GetComponent<UIPanel>().depth = 16; 
    }

    public void OnFirstActionIconEnterInClickEvent()
    {
        // Undoes FirstActionIconEnterIn. It also turns back on the lock and button colliders that
        // GameStart turned off on the first run.
        ResumGame();
        guideMask.SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "talk_036").SetActive(false);

        FingerTip fingerTip = WJUtils.FindComponent<FingerTip>(mActionBottom, "finger");
        fingerTip.EnableTip = false;
        mActionBottom.GetComponent<UIPanel>().depth = 3;
        if (WJUtils.FindGameObjectByNameInAllChildren(mActionBottom, "LockObject") != null)
        {
            WJUtils.FindGameObjectByNameInAllChildren(mActionBottom, "LockObject").GetComponent<BoxCollider>().enabled = true;
        }
        foreach (Transform actionName in mActionBottom.transform)
        {
            if (actionName.name.Contains("Action"))
            {
                actionName.GetComponent<BoxCollider>().enabled = true;
            }
        }

    }

}
