/*
 * Extends the scene base for mini-game pages. On awake it builds the top-left back and photo menu,
 * counts entries into P001, and for page values 1 to 9 picks the next scene into ScenenNum from
 * two static rotating lists. On start it chooses background music by page and hides the photo
 * button on P008. On load it records the scene index, advances an ad counter outside P021, P025
 * and Main, and adds the GameController component. The next, back and completion handlers play a
 * sound where set, then call GotoScene followed by OnExit. Update spawns a click particle at each
 * press.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using TORVILOR;
using Random = UnityEngine.Random;
public abstract class PMiniGame : PBase
{
    protected bool mIsNeedShowGemGift;
    /// <summary>
    /// Static, so the count of P001 awakes carries across scene loads.
    /// </summary>
    public static int sGameEnterTimes = 0;

	[HideInInspector]
    public GameObject nextButton;
	[HideInInspector]
    public GameObject mFrameNews;
	[HideInInspector]
	public int ScenenNum;
    protected int lastIndex = -1;
	/// <summary>
	/// Static, so the rotation order survives scene changes. They are filled once on first use:
	/// lock_ gets 2, 7 and 8, and unLock gets 3, 4, 5, 6 and 9.
	/// </summary>
	protected static List<int> unLock = new List<int>();
	protected static List<int> lock_ = new List<int>();
	/// <summary>
	/// Counts picks made from non-locked pages. Every second such pick takes a locked page instead
	/// and resets the count to zero.
	/// </summary>
	protected static int chooseNextNum = 0;


    protected virtual void OnExit()
    {
        WJSound2D.StopAllEffect();
    }


    protected override void SuperAwake()
    {
        base.SuperAwake();

        AutoInitLeftTopButton();

        if (QueryCurrentPage() == "P001")
        {
            sGameEnterTimes++;
        }
        // Only page values 1 to 9 take part in choosing the next scene.
        if ((int)GetPageNum() > 0 && (int)GetPageNum() < 10)
			GetNextSceneIndex();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        PlayBackgroundMusic();

        RemoveTakephoto();
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

        GameProgressData.SceneIndex = (int)GetPageNum();

        if (GetPageNum() != PageNumber.P021 && GetPageNum() != PageNumber.P025 && GetPageNum() != PageNumber.Main)
        {
            Common.ChartBoostAddCounter();
        }

        gameObject.AddComponent<GameController>();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// 播放背景音乐。不同的场景播放不同的背景音乐
    /// </summary>

    protected void PlayBackgroundMusic()
    {
        PageNumber pageNumber = GetPageNum();
        switch (pageNumber)
        {
            case PageNumber.Main:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem(new object[]{"BGM:001"}).Name);
                break;
            case PageNumber.P001:
                WJSound2D.PlayBackgroundMusic("p001_bgm_04");
                break;
            case PageNumber.P021:
                WJSound2D.PlayBackgroundMusic( "p001_bgm_01");
                break;
            case PageNumber.P013:
            case PageNumber.TitleCg:
                break;
			case PageNumber.P001_1:
			case PageNumber.P001_2:
			case PageNumber.P001_3:
			case PageNumber.P001_4:
				// Builds the track name from the part after the underscore: P001_3 splits into
				// "P001" and "3", giving "p001_bgm_03".
				WJSound2D.PlayBackgroundMusic( "p001_bgm_0"+pageNumber.ToString().Split('_')[1]);
				break;
            case PageNumber.P002:
            case PageNumber.P003:
            case PageNumber.P004:
            case PageNumber.P005:
            case PageNumber.P007:
            case PageNumber.P008:
            case PageNumber.P009:
            case PageNumber.P022:
			case PageNumber.P025:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem(new object[]{"BGM:002"}).Name);
                break;
            case PageNumber.P006:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem(new object[]{"P006:006"}).Name);
                break;
           
        }
    }

    /// <summary>
    /// 进入场景时说一句话
    /// </summary>
    protected void PlayEnterVoice()
    {
        PageNumber pN = GetPageNum();
        switch (pN)
        {
            case PageNumber.P001:
            case PageNumber.P002:
            case PageNumber.Main:
                Common.PlaySoundEffect("Enter:" + pN.ToString()); break;
            case PageNumber.P003:
                // On P003 the enter voice plays only while CurrentVideoIndex is -1.
                if (GameProgressData.CurrentVideoIndex == -1)
                    Common.PlaySoundEffect("Enter:" + pN.ToString());
                break;
        }
    }

    /// <summary>
    /// 完成游戏。
    /// </summary>
    public virtual void CompleteGame(float delay = 0f, int expRewards = 0, int gemRewards = 0, bool needShowGift = false)
    {
        mIsNeedShowGemGift = needShowGift;


        // Delays below 0.001 s run at once, inside this call, instead of through Invoke.
        if (delay >= 0.001f)
        {
            Invoke("OnExcCompleteGame", delay);
        }
        else
        {
            OnExcCompleteGame();
        }
    }

    protected virtual void OnExcCompleteGame()
    {
        // With the gift flag set, the base method leaves the scene as it is. Otherwise it goes to
        // P001 and stops all effects.
        if (mIsNeedShowGemGift)
        {
        }
        else
        {
            GotoScene(PageNumber.P001.ToString());
            OnExit();
        }
    }
    #region 顶部菜单
    protected virtual void AutoInitLeftTopButton()
    {
            CreateGameMenu("UI/Base/Prefabs/MiniGameGoback");
    }

    protected void AutoInitRightTopButton()
    {
        GameObject go = GameObject.Find("UI Root");

        // Needs a child named NextSceneBtn somewhere under UI Root with a UIButton. Its click is
        // bound by name to OnClickNextBtn.
        nextButton = WJUtils.FindGameObjectByNameInAllChildren(go, "NextSceneBtn");
        nextButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickNextBtn"));
    }
    #endregion

    protected override void AutoInitSnapShot()
    {
        base.AutoInitSnapShot();
    }

    protected virtual void OnClickNextBtn()
    {
        if (nextButton != null)
            nextButton.SetActive(false);

        Common.PlaySoundEffect("Common:001");
        Debug.Log("<color=yellow>OnClickNextBtn</color>");

        SetNextBtnFinger(false);

        // The target is read now, and the scene changes 1 s later through Schedule. The button is
        // already hidden, so it cannot be pressed twice.
        PageNumber nextPageNumber = (PageNumber)ScenenNum;

        Schedule.scheduleOnce(gameObject, (float a) => {
            GotoScene(nextPageNumber.ToString());
            OnExit();
        }, 1f);
    }

    public virtual void OnClickConversationMask()
    {
        Debug.Log("<color=green>OnClickConversationMask</color>");
        OnClickNextBtn();
    }


    /// <summary>
    /// 渐进渐出下一场景按钮
    /// </summary>
    public void ShowNextButton(KeepSideWidget.EventKeepSideWidget call = null, float delay = 0f)
    {
        KeepSideWidget widget = nextButton.GetComponent<KeepSideWidget>();
        // Showing restores the collider to the widget's size, and hiding sets it to zero, so the
        // button cannot be clicked while it slides out.
        NGUITools.UpdateWidgetCollider(nextButton.GetComponent<BoxCollider>(), true);
        widget.MoveIn(0.3f, Ease.InOutSine, call, delay);
    }

    public void HideNextButton(KeepSideWidget.EventKeepSideWidget call = null, float delay = 0f)
    {
        KeepSideWidget widget = nextButton.GetComponent<KeepSideWidget>();
        nextButton.GetComponent<BoxCollider>().size = Vector3.zero;
        widget.MoveOut(0.3f, Ease.InOutSine, call, delay);
    }

    /// <summary>
    /// 显示Framenews左下脚小漫画
    /// </summary>
    protected void AutoInitFrameNews()
    {
        GameObject parent = GameObject.Find("UI Root/Screen_BottomLeft");
        mFrameNews = WJUtils.InstantiatePrefab("UI/Utils/Label/Decorate/framenews", parent);
        KeepSideWidget kmw = mFrameNews.AddComponent<KeepSideWidget>();
        kmw.PlaceToSide(UIAnchor.Side.BottomLeft);
    }

    public void ShowFrameNews(KeepSideWidget.EventKeepSideWidget call = null, float delay = 0f)
    {
        // Activates the child at the index returned by WJUtils.RandomInt(10), so mFrameNews needs
        // a child at each index that can be returned.
        int index = WJUtils.RandomInt(10);
        mFrameNews.transform.GetChild(index).gameObject.SetActive(true);

        string language = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if (language == "chinese")
            WJUtils.FindGameObjectByName(mFrameNews, "framenews_bg_short").SetActive(true);
        else
        {
            // Outside Chinese, indexes 2, 5, 6 and 9 use the long background and the rest use the
            // short one. Chinese always uses the short one.
            if (index == 2 || index == 5 || index == 6 || index == 9)
                WJUtils.FindGameObjectByName(mFrameNews, "framenews_bg").SetActive(true);
            else
                WJUtils.FindGameObjectByName(mFrameNews, "framenews_bg_short").SetActive(true);
        }

        KeepSideWidget kmw = mFrameNews.GetComponent<KeepSideWidget>();
        kmw.MoveIn(0.3f, Ease.InOutSine, call, delay);
    }

    public void HideFrameNews(KeepSideWidget.EventKeepSideWidget call = null, float delay = 0f)
    {
        KeepSideWidget kmw = mFrameNews.GetComponent<KeepSideWidget>();
        kmw.MoveOut(0.3f, Ease.InOutSine, call, delay);
    }

    protected override void OnNotifySnapshotClose()
    {
        base.OnNotifySnapshotClose();
    }

    protected virtual void OnClickGoback()
    {
        Common.PlaySoundEffect("Common:003");

        // The move to Main happens 0.5 s after the click sound.
        Schedule.scheduleOnce(gameObject, (float a) => {
            GotoScene(PageNumber.Main.ToString());
            OnExit();
        }, 0.5f);
    }

    /// <summary>
    /// 去掉拍照功能
    /// </summary>
    protected void RemoveTakephoto()
    {
        // Only P008 hides the Photo button, which must exist in mGameMenu.
        if (GetPageNum() == PageNumber.P008)
        {
            GameObject photo = WJUtils.FindGameObjectByName(mGameMenu, "Photo");
            photo.SetActive(false);
        }
    }

    protected virtual void InitSound()
    {
        // On P006 and P001, the volume is 0 when global mute is on or GetSoundState returns true
        // for the page, and 1 otherwise. Other pages follow only the global mute.
        if (GetPageNum() == PageNumber.P006 || GetPageNum() == PageNumber.P001)
        {
            if (WJSound2D.Mute)
                AudioListener.volume = 0f;
            else
                AudioListener.volume = GameProgressData.GetSoundState(GetPageNum()) == false ? 1 : 0;
        }
        else
            AudioListener.volume = WJSound2D.Mute == false ? 1 : 0;
    }

    public void SetNextBtnFinger(bool isTrue)
    {
        // Does nothing if the next button has no finger child yet, for example before
        // AddNextBtnFinger has run.
        FingerTip finger = WJUtils.FindComponent<FingerTip>(nextButton, "finger(Clone)");

        if (finger != null)
            finger.EnableTip = isTrue;
    }

    protected void AddNextBtnFinger()
    {
        GameObject finger = WJUtils.InstantiatePrefab("Spine/finger/finger", nextButton);

        finger.transform.localPosition = new Vector3(-3f, 2f, 0);
        finger.transform.localScale = 100 * Vector3.one;
    }


    /// <summary>
    /// Called once per frame
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
			// Converts the last touch to world space and puts the effect 1 unit along z from the
			// UI camera. The particle is parented to the UI camera, where OnNotifySnapshotBefore
			// finds and removes it by its clone name.
			Vector3 v = new Vector3(UICamera.lastTouchPosition.x,UICamera.lastTouchPosition.y,0);
            v = UICamera.mainCamera.ScreenToWorldPoint(v);
            v.z = UICamera.mainCamera.transform.position.z + 1;
            GameObject effect = Common.ShowParticles("Particles/general/general_Click",UICamera.mainCamera.gameObject,3f).gameObject;
            effect.transform.position = v;
        }

    }

	protected void GetNextSceneIndex()
	{
		// Trace with unLock [3,4,5,6,9] and lock_ [2,7,8]. From page value 3, the count goes to 1;
		// 3 matches the head of unLock, so the list turns to [4,5,6,9,3], ScenenNum becomes 4, and
		// the list turns to [5,6,9,3,4]. From 4, the count reaches 2 and resets, ScenenNum becomes
		// 2, and lock_ turns to [7,8,2]. From a locked value, the head of unLock is taken without
		// touching the count.
		if (lock_.Count.Equals (0)) {
			for (int i = 2; i < 10; i++) {
				if(i==2||i==7||i==8){
					lock_.Add(i);
				}
				else{
					unLock.Add(i);
				}
			}
		}
		int num = (int)GetPageNum();

		if (num == 2 || num ==7 || num ==8) {
			ScenenNum = unLock[0];
			DisposeList(unLock);
		}
		else {
			chooseNextNum++;
			
			if(chooseNextNum == 2){
				chooseNextNum = 0;
				ScenenNum = lock_[0];
				DisposeList(lock_);
			}
			else{
				if(num == unLock[0]){
					DisposeList(unLock);
				}
				
				ScenenNum = unLock[0];
				DisposeList(unLock);
			}
		}
		GameUtils.Log(ScenenNum.ToString(),1);
	}

	protected void DisposeList(List<int> lis)
	{
		// Moves the head to the end. Remove deletes the first equal value, which is index 0 since
		// the lists hold distinct numbers. An empty list throws.
		int zero = lis[0];
		lis.Remove(zero);
		lis.Add(zero);
	}



    /// <summary>
    /// Component added to the scene in OnLoaded. Its OnGUI is empty.
    /// </summary>
    public class GameController : MonoBehaviour
    {
       

        private void OnGUI()
        {
        }


    }

}
