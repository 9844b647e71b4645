/*
 * Shows a diary page for one of four male roles at a time and turns between them with a Spine book
 * animation. Init, called from SuperAwake, finds the scene objects, hooks the animation's Start
 * and Complete events and builds the role list; GameStart then picks the first role to show. The
 * left and right buttons move index, record the role being left and play a page-turn animation.
 * The Start handler fades the diary content out, and the Complete handler loads the role saved in
 * mCurIndex and fades it back in. A repeating check hides the arrow at either end of the list and
 * is paused while a snapshot is taken.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class P014Scenes : PMiniGame
{
    /// <summary>
    /// Role keys MaleRole01 to MaleRole04, built in Init; index and mCurIndex are positions in this
    /// list.
    /// </summary>
    protected List<string> maleRoleList;
    /// <summary>
    /// Art
    /// </summary>
    protected GameObject Art_Root;
    /// <summary>
    /// UI
    /// </summary>
    protected GameObject UI_Root;

    #region Diary插件
    /// <summary> 日记本 </summary>
    protected Diary mDiary;

    #endregion 

    /// <summary>
    /// True when saved progress names a most recent role, so GameStart opens on that role instead
    /// of the first.
    /// </summary>
    protected bool mIsShowRecent;

    /// <summary>
    /// Position in maleRoleList of the role being shown; the buttons change it at once, clamped
    /// between 0 and the shared role count minus one.
    /// </summary>
    protected int index;

    protected SkeletonAnimation mBookSkeAni;

    protected UIButton mLeftButton;

    protected UIButton mRightButton;

    /// <summary>
    /// Copy of index taken on a click and read in completeEvent, so the page switches to the new
    /// role only when the turn animation ends.
    /// </summary>
    protected int mCurIndex;

    protected UIWidget mContent;

    protected ParticleSystem pagePs;

    protected FingerTip fingerTip;

    protected GameObject mPhotoInfoGo;

    protected ParticleSystem mPhotoInfoPs;

    protected GameObject mMask;
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P014;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // Init has to run before InitDiary and before GameStart, because both use mDiary and
        // maleRoleList, which Init sets up.
        Init();
        mDiary.InitDiary();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
        // The first-run flag is cleared only after GameStart has read it, so the opening sound is
        // skipped only on the first run.
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
            Singleton<GameProgressData>.Instance.DisenableFirstRunMainScene();
    }


    protected override void OnLoaded()
    {
        base.OnLoaded();        
    }

    protected override void OnExit()
    {
        // Stops the repeating button check and passes each role name to
        // SetLastQuitDiaryLoveProgress before leaving; the Spine handlers are detached so they
        // stop firing on this object.
        CancelInvoke("CheckLeftBtnAndRightBtnHide");
        for (int i = 0; i < maleRoleList.Count; i++)
        {
            Singleton<GameProgressData>.Instance.SetLastQuitDiaryLoveProgress(maleRoleList[i]);
        }
        mBookSkeAni.AnimationState.Start -= startEvent;
        mBookSkeAni.AnimationState.Complete -= completeEvent;
        base.OnExit();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected void Init()
    {
        Art_Root = GameObject.Find("Art");
        UI_Root = GameObject.Find("UI Root");

        mDiary = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "p014_Diary").GetComponent<Diary>();
        mMask = WJUtils.FindGameObjectByName(mDiary.gameObject, "Mask");
        

        mBookSkeAni = WJUtils.FindGameObjectByName(mDiary.gameObject, "book").GetComponent<SkeletonAnimation>();

        if (mBookSkeAni == null)
            Debug.LogError("P014Scnce not found SkeletonAnimation");

        // The book skeleton starts invisible; startEvent shows it for a turn and completeEvent
        // hides it again.
        mBookSkeAni.skeleton.a = 0;

        mBookSkeAni.AnimationState.Start += startEvent;
        mBookSkeAni.AnimationState.Complete += completeEvent;

        mContent = WJUtils.FindGameObjectByName(mDiary.gameObject, "content").GetComponent<UIWidget>();

        maleRoleList = new List<string>();

        // The shared count is cleared and then raised once for each name added to maleRoleList,
        // and the right-button clamp and the hide check read it back as the list length.
        Singleton<GameProgressData>.Instance.ClearHadMaleRoleCount();

        for (int i = 1; i <= 4; i++)
        {
            string mname = "MaleRole0" + (i).ToString();
            Singleton<GameProgressData>.Instance.AddHadMaleRoleCount();
            maleRoleList.Add(mname);
        }

        pagePs = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "P014_Decorate").GetComponent<ParticleSystem>();
        fingerTip = WJUtils.FindComponent<FingerTip>(mDiary.gameObject, "finger");


        mLeftButton = WJUtils.FindGameObjectByNameInAllChildren(mDiary.gameObject, "button_left").GetComponent<UIButton>();
        mLeftButton.onClick.Add(new EventDelegate(this, "OnLeftButtonClick"));

        mRightButton = WJUtils.FindGameObjectByNameInAllChildren(mDiary.gameObject, "button_right").GetComponent<UIButton>();
        mRightButton.onClick.Add(new EventDelegate(this, "OnRightButtonClick"));
        // Polls every 0.1 s, starting after 0.1 s, to show or hide the arrow buttons from index.
        InvokeRepeating("CheckLeftBtnAndRightBtnHide", 0.1f, 0.1f);

        mPhotoInfoGo = WJUtils.FindGameObjectByNameInAllChildren(mDiary.gameObject, "PhotoInfor");
        mPhotoInfoPs = WJUtils.FindComponent<ParticleSystem>(mPhotoInfoGo, "P009_Pick_2");

    }

    /// <summary>
    /// 非外壳启动游戏初始化
    /// </summary>
    protected void GameStart()
    {
        if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
            Common.PlaySoundEffect("P000:009");

        // An empty most-recent role name means there is nothing to resume, so the diary opens on
        // the first entry.
        mIsShowRecent = Singleton<GameProgressData>.Instance.GetRecentLoveProgressMale() == string.Empty? false:true;

        if (mIsShowRecent == false)
        {
            index = 0;
            mDiary.UpdateInfor(maleRoleList[index]);

        }
        else 
        {
            mDiary.UpdateInfor(Singleton<GameProgressData>.Instance.GetRecentLoveProgressMale());
            // If the saved name is not in maleRoleList, index keeps its current value (0 on a
            // fresh instance) while the page shows the saved role.
            for (int i = 0; i < maleRoleList.Count; i++)
            {
                if (maleRoleList[i] == Singleton<GameProgressData>.Instance.GetRecentLoveProgressMale())
                {
                    index = i;
                    break;
                }
            }            
        }
    }

    protected void OnLeftButtonClick()
    {
        mDiary.BubbleBtnHide();
        Common.PlaySoundEffect("Common:003");

        pagePs.gameObject.SetActive(false);
        mPhotoInfoPs.Stop();

        // Records the role being left before index changes.
        Singleton<GameProgressData>.Instance.SetLastQuitDiaryLoveProgress(maleRoleList[index]);

        // Example: from index 2 this gives 1; from 0 it gives -1, which is clamped back to 0.
        index--;
        index = index <= 0 ? 0 : index;
        Debug.Log(index);

        mCurIndex = index;

        // Plays the turn once on track 0; the Start and Complete handlers hooked in Init do the
        // fade and the content swap.
        mBookSkeAni.AnimationState.SetAnimation(0, "aniL", false);

        fingerTip.EnableTip = false;
    }

    protected void OnRightButtonClick()
    {
        mDiary.BubbleBtnHide();
        Common.PlaySoundEffect("Common:003");

        pagePs.gameObject.SetActive(false);
        mPhotoInfoPs.Stop();

        Singleton<GameProgressData>.Instance.SetLastQuitDiaryLoveProgress(maleRoleList[index]);

        index++;
        // Clamps at the shared role count minus one; with a count of 4, pressing again at index 3
        // leaves it at 3.
        index = index >= Singleton<GameProgressData>.Instance.GetHadMaleRoleCount() - 1 ? Singleton<GameProgressData>.Instance.GetHadMaleRoleCount() - 1 : index;
        Debug.Log(index);

        mCurIndex = index;

        mBookSkeAni.AnimationState.SetAnimation(0, "aniR", false);

        fingerTip.EnableTip = false;
    }


    protected void startEvent(TrackEntry spineTrack)
    {
        // Kills any running content tween so that this one-second fade to alpha 0 does not compete
        // with a fade-in still in progress; when the fade ends, the page sound plays unless it is
        // already playing.
        mContent.DOKill();
        DOTween.To(() => mContent.alpha, bb => mContent.alpha = bb, 0, 1).OnComplete(() =>
        {
            if (Common.IsPlaySoundEffect("P014:001") == false)
                Common.PlaySoundEffect("P014:001");
        });

        mBookSkeAni.skeleton.a = 1;
    }

    protected void completeEvent(TrackEntry spineTrack)
    {
        if (pagePs.gameObject.activeSelf == false)
        {
            pagePs.gameObject.SetActive(true);
        }
        pagePs.Play();

        // Clears the track so the finished turn pose is not held, then loads the role chosen at
        // click time and fades the content back to full alpha, stopping the page particles when
        // that fade ends.
        mBookSkeAni.AnimationState.ClearTracks();

        mDiary.UpdateInfor(maleRoleList[mCurIndex]);

        mContent.DOKill();
        DOTween.To(() => mContent.alpha, aa => mContent.alpha = aa, 1, 1).OnComplete(() =>
        {
            pagePs.Stop();
        });

        mBookSkeAni.skeleton.a = 0;
    }

    protected void CheckLeftBtnAndRightBtnHide()
    {
        // At neither end both buttons show; at 0 only the right one shows; at the last position
        // only the left one shows. With a count of 1, index 0 takes the second branch.
        if (index != 0 && index != Singleton<GameProgressData>.Instance.GetHadMaleRoleCount() - 1)
        {
            mLeftButton.gameObject.SetActive(true);
            mRightButton.gameObject.SetActive(true);
        }
        else if (index == 0)
        {
            mLeftButton.gameObject.SetActive(false);
            mRightButton.gameObject.SetActive(true);
        }
        else if (index == Singleton<GameProgressData>.Instance.GetHadMaleRoleCount() - 1)
        {
            mLeftButton.gameObject.SetActive(true);
            mRightButton.gameObject.SetActive(false);
        }
    }

    protected override void OnNotifySnapshotBefore()
    {
        // The repeating check is stopped first; otherwise it would turn the buttons back on before
        // the capture.
        CancelInvoke("CheckLeftBtnAndRightBtnHide");

        mLeftButton.gameObject.SetActive(false);
        mRightButton.gameObject.SetActive(false);

        base.OnNotifySnapshotBefore();
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "GameMenu").SetActive(false);
    }

    protected override void OnNotifySnapshotAfter()
    {
        base.OnNotifySnapshotAfter();
        WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "GameMenu").SetActive(true);
        // Restarts the check that OnNotifySnapshotBefore stopped.
        InvokeRepeating("CheckLeftBtnAndRightBtnHide", 0.1f, 0.1f);
    }

    protected override void DoSnapshot()
    {
        OnNotifySnapshotBefore();
        Common.PlaySoundEffect("Common:009");
        // Waits 0.1 s so the hidden buttons and menu are gone before the screen is captured; the
        // snapshot is shown and the UI restored only when the watermark callback runs.
        Schedule.scheduleOnce(gameObject, (float aa) =>
        {
            WJUtils.FindComponent<UITexture>(mSnapshotWaterMark, "waterTex").mainTexture = Resources.Load<Texture2D>(this.texturePath);
            captureTex = WJUtils.CaptureScreen(UICamera.mainCamera);
            WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (Texture2D tex2d) =>
            {
                LBSnapshot.Current.ShowSnapshot(captureTex);
                OnNotifySnapshotAfter();
                WJUtils.UmengEvent("useCamera");
            });
        }, 0.1f);
    }
}
