/*
 * Drives a diary page for one male role. InitDiary must run once to look up the child UI objects,
 * build the per-role photo sprite table and wire the photo masks, and only then can UpdateInfor
 * switch the page to a role. UpdateInfor fills the profile labels, masks all four photo slots
 * again and starts a 0.1 s repeating poll of the role's love value from GameProgressData. Each
 * rise in that value calls ShowPhoto, which unmasks photos at the thresholds 10, 30, 60 and 100
 * and flies the newest one in through PhotoEffect. Whether a photo has been earned is kept in
 * PlayerPrefs, and the day it was earned in GameProgressData, so the fly-in is not repeated for a
 * photo already marked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TORVILOR;

public class Diary : MonoBehaviour
{
    /// <summary>
    /// Replaced in Init by the P014Scenes component on the object named PBase, so any inspector
    /// value is discarded.
    /// </summary>
    public P014Scenes mCurScences;
    /// <summary>
    /// Uniform scale the flying photo copy reaches as it lands on its slot in PhotoEffect; the copy
    /// is reset to its original scale afterwards.
    /// </summary>
    public float photoScaleFactor;
    /// <summary>
    /// The colliders on leftButton and rightButton are disabled while a photo fly-in runs and
    /// re-enabled in its completion callback.
    /// </summary>
    public GameObject leftButton;
    public GameObject rightButton;
    protected GameObject mBg_photo;
    protected GameObject mBg_photo_01;
    protected GameObject mBg_photo_02;
    protected GameObject mBg_photo_03;
    protected GameObject mBg_photo_04;
    protected GameObject mCenter;
    
    protected UISprite mMaleHeadImage;
    protected UISprite mMalePhoto01, mMalePhoto02, mMalePhoto03, mMalePhoto04;

    protected GameObject mCharacterInfor;
    protected UILabel mNameInfor;
    protected UILabel mCapInfor;
    protected UILabel mBirthInfor;
    protected UILabel mAward01Infor, mAward02Infor;
    protected UILabel mGirlLike;
    protected UILabel mEmojiLikeInfor;
    protected UILabel mHobbyInfor;
    protected UIButton mChatButton;

    protected GameObject mLoveProgress;
    protected UILabel mLoveProgressLabel;
    protected UIButton mAddButton;

    protected GameObject mPhotoInforGo;
    protected UILabel mPhotoInfor, mPhotoTime; 

    /// <summary>
    /// Latest love value read by UpdateLovePregress; ShowPhoto picks which photo to reveal from it,
    /// and at 100 or more the add button is hidden.
    /// </summary>
    protected int mLoveValue;

    protected UISprite mTempTexture;
    protected MaleRoleTemplate maleRoleTemplate;
    protected string mMaleRoleName;

    protected UIButton mBubbleBtn;

    protected bool isPurchased;
    /// <summary>
    /// Love value already acted on; seeded from the stored last-quit value in UpdateInfor and
    /// advanced after each rise, so a rise is handled once.
    /// </summary>
    protected int lastLoveProgress;
    /// <summary>
    /// Set for the whole fly-in animation; while it is set ShowPhoto returns at once, so a second
    /// fly-in cannot start over the first.
    /// </summary>
    protected bool IsTweenPlaying;

    protected GameObject mLockLayerGo;
    /// <summary>
    /// Maps a role key (MaleRole01 to MaleRole04) to its four photo sprite names; list index 0
    /// holds PhotoIcon1, so slot i reads entry i - 1.
    /// </summary>
    protected Dictionary<string, List<string>> mMalePhotoDic;
    protected FingerTip fingerTip;

    protected GameObject mMask;

    protected void Awake()
    {
    }

    /// <summary>
    /// Must run before UpdateInfor, which uses the references and table built here without checks.
    /// Each call adds another set of touch and click handlers to the photos and masks.
    /// </summary>
    public void InitDiary()
    {
        Init();
        InitMalePhotoDic();
        InitPhotoMask();
    }

    protected  void Init()
    {
		// The scene controller is looked up by object name, so a scene without an object named
		// PBase throws here.
		mCurScences = GameObject.Find("PBase").GetComponent<P014Scenes>();
        mBg_photo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bg_photo");
        mBg_photo_01 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bg_photo_01");
        mBg_photo_02 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bg_photo_02");
        mBg_photo_03 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bg_photo_03");
        mBg_photo_04 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bg_photo_04");
        mCharacterInfor = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CharacterInfor");
        mPhotoInforGo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "PhotoInfor");
        mLoveProgress = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "lovepro");

        GameObject mUIRootGo = GameObject.Find("UI Root");
        // Screen_Center is searched under UI Root, not under this diary; it is the space the
        // fly-in target is converted into and is passed to the particle and phone window calls.
        mCenter = WJUtils.FindGameObjectByNameInAllChildren(mUIRootGo, "Screen_Center");

       
        fingerTip = WJUtils.FindComponent<FingerTip>(gameObject, "finger");
        
        mMaleHeadImage = WJUtils.FindGameObjectByName(mBg_photo, "photo").GetComponent<UISprite>();

        mMalePhoto01 = WJUtils.FindGameObjectByName(mBg_photo_01, "photo").GetComponent<UISprite>();
        mMalePhoto02 = WJUtils.FindGameObjectByName(mBg_photo_02, "photo").GetComponent<UISprite>();
        mMalePhoto03 = WJUtils.FindGameObjectByName(mBg_photo_03, "photo").GetComponent<UISprite>();
        mMalePhoto04 = WJUtils.FindGameObjectByName(mBg_photo_04, "photo").GetComponent<UISprite>();

        #region PhotoInforClickEvent
        // A slot reacts to a touch only when its sprite has a texture; the handler reads
        // maleRoleTemplate at touch time, so it shows the text of the role set by the latest
        // UpdateInfor.
        mMalePhoto01.GetComponent<NGUIEventDelegate>().OnTouchEnd += (NGUIEventDelegate a) =>
        {
            if (mMalePhoto01.mainTexture != null)
            {
                ShowPhotoInfor(maleRoleTemplate.Photo1Infor, maleRoleTemplate.PhotoIcon1);
            }
        };
      
        mMalePhoto02.GetComponent<NGUIEventDelegate>().OnTouchEnd += (NGUIEventDelegate a) =>
        {
            if (mMalePhoto02.mainTexture != null)
            {
                ShowPhotoInfor(maleRoleTemplate.Photo2Infor, maleRoleTemplate.PhotoIcon2);
            }
        };

        mMalePhoto03.GetComponent<NGUIEventDelegate>().OnTouchEnd += (NGUIEventDelegate a) =>
       {
           if (mMalePhoto03.mainTexture != null)
           {
               ShowPhotoInfor(maleRoleTemplate.Photo3Infor, maleRoleTemplate.PhotoIcon3);
           }
       };

        mMalePhoto04.GetComponent<NGUIEventDelegate>().OnTouchEnd += (NGUIEventDelegate a) =>
       {
           if (mMalePhoto04.mainTexture != null)
           {
               ShowPhotoInfor(maleRoleTemplate.Photo4Infor, maleRoleTemplate.PhotoIcon4);
           }
       };
        #endregion

       // Find the Mask in Diary
       mMask = WJUtils.FindGameObjectByName(gameObject, "Mask");
       // The old event component is destroyed and a new one added, so the OnTouchBegin handler
       // sits on the fresh component; Unity's Destroy takes effect at the end of the frame, so
       // both exist briefly.
       if (mMask.GetComponent<NGUIEventDelegate>() != null)
       {
           Destroy(mMask.GetComponent<NGUIEventDelegate>());
       }
       mMask.AddComponent<NGUIEventDelegate>().OnTouchBegin += (NGUIEventDelegate aa) =>
       {
           BubbleBtnHide();
       };

        mNameInfor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_name").GetComponent<UILabel>();
        mCapInfor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_cap").GetComponent<UILabel>();
        mBirthInfor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_Birth").GetComponent<UILabel>();
        mAward02Infor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_Award2").GetComponent<UILabel>();
        mGirlLike = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_Girllike").GetComponent<UILabel>();
        mEmojiLikeInfor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_Emojilike").GetComponent<UILabel>();
        mHobbyInfor = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Infor_Hobby").GetComponent<UILabel>();
        mChatButton = WJUtils.FindGameObjectByNameInAllChildren(mCharacterInfor, "Chat").GetComponent<UIButton>();
        // The phone window is handed RefreshLoveProgress, which reruns UpdateInfor for the current
        // role when invoked.
        mChatButton.onClick.Add(new EventDelegate(() =>
        {
            fingerTip.EnableTip = false;
            BubbleBtnHide();
            PhoneContainer.ShowWindow(mCurScences, mMaleRoleName, RefreshLoveProgress, mCenter);
        }));

        mPhotoInfor = WJUtils.FindGameObjectByNameInAllChildren(mPhotoInforGo, "photoinfor").GetComponent<UILabel>();
        mPhotoTime = WJUtils.FindGameObjectByNameInAllChildren(mPhotoInforGo, "phototime").GetComponent<UILabel>();
        mLoveProgressLabel = WJUtils.FindGameObjectByNameInAllChildren(mLoveProgress, "loveinfor").GetComponent<UILabel>();
        mAddButton = WJUtils.FindGameObjectByNameInAllChildren(mLoveProgress, "add_mark").GetComponent<UIButton>();
        // Bound by method name, so renaming OnClickAddButton breaks this binding without a compile
        // error.
        mAddButton.onClick.Add(new EventDelegate(this, "OnClickAddButton"));

        // The fly-in copy lives under Screen_Center, not under the diary.
        mTempTexture = WJUtils.FindGameObjectByNameInAllChildren(mCenter, "TempTexture").GetComponent<UISprite>();

        mBubbleBtn=WJUtils.FindGameObjectByNameInAllChildren(gameObject, "lovepro_bubble").GetComponent<UIButton>();
        // Bound by method name as well; renaming OnClickBubbleBtn silently breaks the click.
        mBubbleBtn.onClick.Add(new EventDelegate(this, "OnClickBubbleBtn"));

        //遮罩
        mLockLayerGo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "LockLayer");
    }


    /// <summary>
    /// Switches the page to a role: lock state, profile texts, head icon, photo slots and love poll
    /// are all rebuilt from the role name.
    /// </summary>
    public void UpdateInfor(string mMalenName)
    {
        // Stops the poll from a previous call so repeated calls, such as through
        // RefreshLoveProgress, don't stack several repeating invokes.
        CancelInvoke("UpdateLovePregress");
        mMaleRoleName = mMalenName;
        Debug.Log("IsLockByLanguage()   ============= " + IsLockByLanguage());
        Debug.Log("mMaleRoleName  ============= " + mMaleRoleName);
        Debug.Log("GetFreePanel.IsMaleUnlock(mMaleRoleName)  ============= " + GetFreePanel.IsMaleUnlock(mMaleRoleName));
        // The role counts as purchased for the lock check through an in-app purchase or a free
        // unlock; the leading false has no effect.
        var isPurchasedMale = false || Common.IsInAppPurchased() || GetFreePanel.IsMaleUnlock(mMaleRoleName);
        Debug.Log("isPurchased   ============== " + isPurchasedMale);
        // The lock layer is shown only for a role locked in the current language and not
        // purchased; ShowLockLayer then checks again using the costume purchase instead of the
        // in-app flag.
        if (IsLockByLanguage() && !isPurchasedMale)
        {
            ShowLockLayer();
        }
        else
        {
            mLockLayerGo.SetActive(false);
            // The page is usable here: the lock layer is hidden and the finger hint is placed at a
            // fixed local position and enabled.
            fingerTip.transform.localPosition = new Vector3(-590, -427, 0);
            fingerTip.EnableTip = true;
        }
        maleRoleTemplate = MaleRoleTemplate.Tem(mMalenName);
        // Seeded from the value stored when the diary was last left, so the first poll sees any
        // rise since then.
        lastLoveProgress = Singleton<GameProgressData>.Instance.GetLastQuitDiaryLoveProgress(mMaleRoleName);
        Debug.Log("<color=yellow> UpdateInfor </color> ");
        Debug.Log("mMalenName  == " + mMalenName);
        Debug.Log("maleRoleTemplate == " + maleRoleTemplate);
        Debug.Log("maleRoleTemplate.Name == " + maleRoleTemplate.Name);
        mNameInfor.text = StringsTemplate.Tem(maleRoleTemplate.Name).text;
        mCapInfor.text = StringsTemplate.Tem(maleRoleTemplate.Cap).text;
        mBirthInfor.text = StringsTemplate.Tem(maleRoleTemplate.Birth).text;
        mAward02Infor.text = StringsTemplate.Tem(maleRoleTemplate.Award).text;
        mGirlLike.text = StringsTemplate.Tem(maleRoleTemplate.Girl).text;
        mEmojiLikeInfor.text = StringsTemplate.Tem(maleRoleTemplate.Communication).text;
        mHobbyInfor.text = StringsTemplate.Tem(maleRoleTemplate.Hobby).text;

        Debug.Log("mMalenName   =========== " + mMalenName);
        mMaleHeadImage.spriteName = maleRoleTemplate.Icon;

        // Order matters: InitPhotoAblum masks all four slots, UpdateLovePregress loads mLoveValue
        // and may already call ShowPhoto if the value rose, then ShowPhoto unmasks by value; a
        // second ShowPhoto while a fly-in runs returns early.
        InitPhotoAblum();
        UpdateLovePregress();
        ShowPhoto();

        // lastLoveProgress has already been advanced by UpdateLovePregress, so the stored value is
        // read again; e.g. stored 20 and current 35 gives 15 > 0 and plays the love sound and
        // particles.
        if(mLoveValue - Singleton<GameProgressData>.Instance.GetLastQuitDiaryLoveProgress(mMaleRoleName) > 0)
        {
            Common.PlaySoundEffect("Common:012");
            // Show Particle effect
            Common.ShowParticles("Particles/P014/P014_Love", mCenter, 1.5f, false).Play();
        }

        // Polls every 0.1 s after a 0.1 s delay, catching love changes made elsewhere while the
        // page is open.
        InvokeRepeating("UpdateLovePregress", 0.1f, 0.1f);
    }
   
    /// <summary>
    /// Reads the current love value, updates the add button and percent label, and acts only when
    /// the value has risen past lastLoveProgress.
    /// </summary>
    protected void UpdateLovePregress()
    {
        mLoveValue = Singleton<GameProgressData>.Instance.GetMaleLoveProgress(mMaleRoleName);
        if (mLoveValue >= 100)
        {
            mAddButton.gameObject.SetActive(false);
        }
        else
        {
            mAddButton.gameObject.SetActive(true);
        }
        mLoveProgressLabel.text = mLoveValue.ToString() + "%";

        // Only a rise triggers work: e.g. last 25, now 30 reveals the photo for the 30 threshold;
        // the fall-love effect plays only when the value is exactly 100, not above.
        if (mLoveValue - lastLoveProgress > 0)
        {
            ShowPhoto();
            if(mLoveValue == 100)
            {
                // Show Particle effect
                Common.ShowParticles("Particles/P014/P014_falllove", mCenter, 1.5f, false).Play();
                Common.PlaySoundEffect("Common:004");
            }

            lastLoveProgress = mLoveValue;
        }
    }

    /// <summary>
    /// Builds the sprite table for every role up front, so InitPhotoAblum and CheckHadPhot can
    /// index it by role name and slot.
    /// </summary>
    protected void InitMalePhotoDic()
    {
        mMalePhotoDic = new Dictionary<string, List<string>>();
        // i runs 1 to 4 and builds the keys MaleRole01 to MaleRole04; a role name outside these
        // keys makes the lookup in InitPhotoAblum throw KeyNotFoundException.
        for (int i = 1; i < 5;++i )
        {
            string roleName = "MaleRole0"+i;
            mMalePhotoDic[roleName] = new List<string>();
            mMalePhotoDic[roleName].Add(MaleRoleTemplate.Tem(roleName).PhotoIcon1);
            mMalePhotoDic[roleName].Add(MaleRoleTemplate.Tem(roleName).PhotoIcon2);
            mMalePhotoDic[roleName].Add(MaleRoleTemplate.Tem(roleName).PhotoIcon3);
            mMalePhotoDic[roleName].Add(MaleRoleTemplate.Tem(roleName).PhotoIcon4);
        }
    }

    /// <summary>
    /// Turns on all four slot masks once and gives each a click handler for a locked slot.
    /// </summary>
    protected void InitPhotoMask()
    {
        // Find the photo masks in Diary
        for(int i = 1; i < 5; ++i)
        {
            string photoName = "Bg_photo_0" + i;
            Debug.Log("photoName    -======= "+photoName);
            GameObject maskGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(gameObject, photoName), "mask");
            maskGo.SetActive(true);
            // Clicking a still-masked slot hides the bubble and shows a warning board with the
            // talk_046 text; once a slot's mask is deactivated this handler no longer receives
            // clicks.
            maskGo.GetComponent<NGUIEventDelegate>().OnSingleClick += delegate(NGUIEventDelegate aa)
            {
                BubbleBtnHide();
                WarmingBoard.ShowWarmingBoard(GameObject.Find("PBase").GetComponent<P014Scenes>(), StringsTemplate.Tem("talk_046").text, null, false);
            };
        }
    }

    /// <summary>
    /// Resets every slot for the current role: masks on, photo objects active and sprites from
    /// mMalePhotoDic, so photos revealed for a previous role do not carry over; ShowPhoto lifts
    /// masks afterwards.
    /// </summary>
    protected void InitPhotoAblum()
    {
        for (int i = 1; i < 5; ++i)
        {
            string photoName = "Bg_photo_0" + i;
            Debug.Log("photoName    -======= " + photoName);
            GameObject photoGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(gameObject, photoName), "photo");

            GameObject maskGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(gameObject, photoName), "mask");
            maskGo.SetActive(true);

            photoGo.gameObject.SetActive(true);
            photoGo.GetComponent<UISprite>().spriteName = mMalePhotoDic[mMaleRoleName][i - 1];

            Debug.Log("mMalePhotoDic[mMaleRoleName][i - 1]    -======= " + mMalePhotoDic[mMaleRoleName][i - 1]);
        }
    }

    /// <summary>
    /// Shows the bubble for 3 seconds.
    /// </summary>
    protected void OnClickAddButton()
    {
        mBubbleBtn.gameObject.SetActive(true);
        // Any pending auto-hide is cancelled first so the bubble stays a full 3 s from this click.
        CancelInvoke("BubbleBtnHide");
        Common.PlaySoundEffect("Common:003");
        Invoke("BubbleBtnHide", 3);
        // The add button's collider stays off while the bubble shows; BubbleBtnHide turns it back
        // on.
        mAddButton.GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// Called from the mask touch, the chat button, slot clicks and ShowPhotoInfor; it also cancels
    /// the timed hide so that timer does not fire later.
    /// </summary>
    public void BubbleBtnHide()
    {
        Debug.Log("BubbleBtnHide #######################");
        CancelInvoke("BubbleBtnHide");
        mBubbleBtn.gameObject.SetActive(false);
        mAddButton.GetComponent<BoxCollider>().enabled = true;
    }
    protected void OnClickBubbleBtn()
    {
        Debug.Log("OnClickBubbleBtn");
        Common.PlaySoundEffect("Common:003");
        // Leaves the diary for scene P009 through LoadingScene.
        mCurScences.GotoScene("P009", "LoadingScene");
    }

    protected void ShowPhoto()
    {
        if(IsTweenPlaying)
        {
            return;
        }

        // Thresholds are checked from the top: at 65 the 60 branch runs, photos 1 and 2 are marked
        // and unmasked at once, and photo 3 is unmasked if already earned or flown in otherwise.
        if(mLoveValue >= 100)
        {
            CheckHadPhot(mMaleRoleName, 1);
            CheckHadPhot(mMaleRoleName, 2);
            CheckHadPhot(mMaleRoleName, 3);

            Debug.Log("<color=yellow> IsHadPhoto(mMaleRoleName, 4)  </color> " + IsHadPhoto(mMaleRoleName, 4));
            if(IsHadPhoto(mMaleRoleName, 4))
            {
                WJUtils.FindGameObjectByName(mMalePhoto04.transform.parent.gameObject, "mask").SetActive(false);
                ShowPhotoInfor(maleRoleTemplate.Photo4Infor, maleRoleTemplate.PhotoIcon4);
            }
            else
            {
                // Only the newest earned photo gets the animation; lower ones are unmasked
                // directly by CheckHadPhot.
                PhotoEffect(maleRoleTemplate.PhotoIcon4, 4, maleRoleTemplate.Photo4Infor, mMalePhoto04.gameObject, 500f);
            }
        }
        else if(mLoveValue >= 60)
        {
            CheckHadPhot(mMaleRoleName, 1);
            CheckHadPhot(mMaleRoleName, 2);

            Debug.Log("<color=yellow> IsHadPhoto(mMaleRoleName, 3) </color> "+ IsHadPhoto(mMaleRoleName, 3));

            if(IsHadPhoto(mMaleRoleName, 3))
            {
                WJUtils.FindGameObjectByName(mMalePhoto03.transform.parent.gameObject, "mask").SetActive(false);
                ShowPhotoInfor(maleRoleTemplate.Photo3Infor, maleRoleTemplate.PhotoIcon3);
            }
            else
            {
                PhotoEffect(maleRoleTemplate.PhotoIcon3, 3, maleRoleTemplate.Photo3Infor, mMalePhoto03.gameObject, 500f);
            }
        }
        else if(mLoveValue >= 30)
        {
            CheckHadPhot(mMaleRoleName, 1);
            Debug.Log("<color=yellow> IsHadPhoto(mMaleRoleName, 2) </color> " + IsHadPhoto(mMaleRoleName, 2));
            if(IsHadPhoto(mMaleRoleName, 2))
            {
                WJUtils.FindGameObjectByName(mMalePhoto02.transform.parent.gameObject, "mask").SetActive(false);
                ShowPhotoInfor(maleRoleTemplate.Photo2Infor, maleRoleTemplate.PhotoIcon2);
            }
            else
            {
                PhotoEffect(maleRoleTemplate.PhotoIcon2, 2, maleRoleTemplate.Photo2Infor, mMalePhoto02.gameObject, 500f);  
            }
        }
        else if(mLoveValue >= 10)
        {
            Debug.Log("<color=yellow> IsHadPhoto(mMaleRoleName, 1) </color> " + IsHadPhoto(mMaleRoleName, 1));
            if (IsHadPhoto(mMaleRoleName, 1))
            {
                WJUtils.FindGameObjectByName(mMalePhoto01.transform.parent.gameObject, "mask").SetActive(false);
                ShowPhotoInfor(maleRoleTemplate.Photo1Infor, maleRoleTemplate.PhotoIcon1);
            }
            else
            {
                PhotoEffect(maleRoleTemplate.PhotoIcon1, 1, maleRoleTemplate.Photo1Infor, mMalePhoto01.gameObject, 500f);
            }
        }
        else
        {
            // Below 10 no photo is earned, so the info background is hidden and both texts
            // cleared.
            WJUtils.FindGameObjectByName(mPhotoInforGo, "Bg").SetActive(false);
            mPhotoInfor.text = string.Empty;
            mPhotoTime.text = string.Empty;
        }
    }

    /// <summary>
    /// Unmasks the slot in both branches; only when the slot is not yet flagged does it also set
    /// the flag and record today's date as year_month_day under the slot's sprite name, with no
    /// animation. The flag uses mMaleRoleName and the date key uses roleName; every caller passes
    /// mMaleRoleName.
    /// </summary>
    protected void CheckHadPhot(string roleName, int index)
    {
        string photoName = "Bg_photo_0" + index;
        GameObject photoGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(gameObject, photoName), "photo");
        GameObject maskGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByNameInAllChildren(gameObject, photoName), "mask");
        if(IsHadPhoto(mMaleRoleName, index))
        {
            maskGo.SetActive(false);
        }
        else
        {
            maskGo.SetActive(false);
            SetHadPhoto(mMaleRoleName, index);
            Singleton<GameProgressData>.Instance.SetPhotoTimeInfor(mMalePhotoDic[roleName][index - 1], DateTime.Today.Year + "_" + DateTime.Today.Month+ "_" + DateTime.Today.Day);
        }
    }

    //music,dairy photo effect
    protected void PhotoEffect(string photoSpriteName, int index, string photoInforKey, GameObject target, float speed)
    {
        // The photo is flagged and dated before the animation starts, so leaving the page
        // mid-flight still counts it as earned.
        IsTweenPlaying = true;

        SetHadPhoto(mMaleRoleName, index);
        Singleton<GameProgressData>.Instance.SetPhotoTimeInfor(photoSpriteName, DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day);
        mTempTexture.gameObject.SetActive(true);
        mTempTexture.color = new Color(1, 1, 1, 1);
        mTempTexture.spriteName = photoSpriteName;
        leftButton.GetComponent<BoxCollider>().enabled = false;
        rightButton.GetComponent<BoxCollider>().enabled = false;

        // The slot position is converted into Screen_Center's local space; the duration is
        // distance over speed, e.g. 1000 units at speed 500 gives 2 s for the spin, move and
        // scale.
        Vector3 targetPoint = mCenter.transform.InverseTransformPoint(target.transform.position);
        float mTime = Vector3.Distance(mTempTexture.transform.localPosition, targetPoint) / speed;
        Vector3 originPos = mTempTexture.transform.localPosition;
        Vector3 originScale = mTempTexture.transform.localScale;
        DOTween.Kill(mTempTexture);
        // The copy grows from zero to its original scale over 1 s before it starts flying.
        mTempTexture.transform.localScale = Vector3.zero;
        DOTween.To(() => { return mTempTexture.transform.localScale; }, sc => { mTempTexture.transform.localScale = sc; }, originScale, 1f)
        .OnComplete(delegate()
        {
            // Three full turns, 1080 degrees, over the flight time, run as a separate tween
            // alongside the sequence.
            DOTween.To(() => { return mTempTexture.transform.localEulerAngles; }, ro => { mTempTexture.transform.localEulerAngles = ro; }, new Vector3(0, 0, 360*3), mTime);
            Sequence s = DOTween.Sequence();
            s.Append(mTempTexture.transform.DOLocalMove(targetPoint, mTime).SetEase(Ease.OutQuint));
            // Scaling to photoScaleFactor is inserted at time 0 so it runs with the move; the
            // trailing SetEase applies to the whole sequence because Insert returns the sequence.
            s.Insert(0, DOTween.To(() => { return mTempTexture.transform.localScale; }, sc => { mTempTexture.transform.localScale = sc; }, Vector3.one * photoScaleFactor, mTime)).SetEase(Ease.Linear);
            s.AppendCallback(delegate()
            {
                IsTweenPlaying = false;
                leftButton.GetComponent<BoxCollider>().enabled = true;
                rightButton.GetComponent<BoxCollider>().enabled = true;
                // Restores the copy's position, scale and rotation so the next fly-in starts from
                // the same place, then unmasks the real slot.
                mTempTexture.transform.localPosition = originPos;
                mTempTexture.transform.localScale = originScale;
                mTempTexture.transform.localRotation = Quaternion.Euler(Vector3.zero);
                WJUtils.FindGameObjectByName(target.transform.parent.gameObject, "mask").SetActive(false);
                mTempTexture.color = new Color(1, 1, 1, 0);
                mTempTexture.gameObject.SetActive(false);

                // Show Particle effect
                Common.ShowParticles("Particles/P014/P014_Photo", target, 3.0f, false).Play();

                Common.PlaySoundEffect("Common:013");
                Common.PlaySoundEffect("P001:001");

                ShowPhotoInfor(photoInforKey, photoSpriteName);
            });
        });
    }

    /// <summary>
    /// Shows a photo's text and its earned date, formatted for the current language.
    /// </summary>
    protected void ShowPhotoInfor(string photoInforKey, string photoSpriteName)
    {
        BubbleBtnHide();
        Common.PlaySoundEffect("Common:003");
        WJUtils.FindGameObjectByName(mPhotoInforGo, "Bg").SetActive(true);
        mPhotoInfor.text = StringsTemplate.Tem(photoInforKey).text;
        ParticleSystem ps = WJUtils.FindComponent<ParticleSystem>(mPhotoInforGo, "P009_Pick_2");
        // Stop then Play restarts the particle effect even when it is still playing.
        ps.Stop();
        ps.Play();

        // The stored date is year_month_day with no zero padding, so the month reads like "3" and
        // matches the switch cases below.
        string[] tyr = Singleton<GameProgressData>.Instance.GetPhotoTimeInfor(photoSpriteName).Split('_');
        string language = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        string monthOfYear = null;
        if(language == "chinese")
        {
            // Chinese joins year, month and day with their unit characters.
            mPhotoTime.text = tyr[0] + "年" + tyr[1] + "月" + tyr[2] + "日";
        }
        else
        {
            switch(tyr[1])
            {
                case "1": monthOfYear = "January";
                    break;
                case "2": monthOfYear = "February";
                    break;
                case "3": monthOfYear = "March";
                    break;
                case "4": monthOfYear = "April";
                    break;
                case "5": monthOfYear = "May";
                    break;
                case "6": monthOfYear = "June";
                    break;
                case "7": monthOfYear = "July";
                    break;
                case "8": monthOfYear = "August";
                    break;
                case "9": monthOfYear = "September";
                    break;
                case "10": monthOfYear = "October";
                    break;
                case "11": monthOfYear = "November";
                    break;
                case "12": monthOfYear = "December";
                    break;
            }
            // Other languages get the month name, a space, the day, a comma and the year, with no
            // space after the comma.
            mPhotoTime.text = monthOfYear + " " + tyr[2] + "," + tyr[0];
        }
       
        
    }

    /// <summary>
    /// The flag lives in PlayerPrefs under MaleRole + role + Index + slot + HadPhoto, e.g.
    /// MaleRoleMaleRole02Index3HadPhoto; a missing key reads as 1, and only 0 means earned.
    /// </summary>
    protected bool IsHadPhoto(string mMalenName, int index)
    {
        return PlayerPrefs.GetInt("MaleRole" + mMalenName + "Index" + index + "HadPhoto", 1) == 0;
    }

    /// <summary>
    /// Writes 0 and saves at once, so the flag survives a quit right after.
    /// </summary>
    protected void SetHadPhoto(string mMalenName, int index)
    {
        PlayerPrefs.SetInt("MaleRole" + mMalenName + "Index" + index + "HadPhoto", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Callback for the phone window; rebuilding the page through UpdateInfor picks up love gained
    /// there.
    /// </summary>
    protected void RefreshLoveProgress()
    {
        UpdateInfor(mMaleRoleName);
    }

    /// <summary>
    /// Shows the lock layer for the current role unless it is unlocked through the costume purchase
    /// or a free unlock; returns true when the layer was shown.
    /// </summary>
    protected bool ShowLockLayer()
    {
        isPurchased = Common.IsCostumesPurchased() || GetFreePanel.IsMaleUnlock(mMaleRoleName);
        Debug.Log("isPurchased   ####000000======= " + isPurchased);
        if (!isPurchased)
        {
            Debug.Log("<color=yellow>ShowLockLayer</color>");
            mLockLayerGo.SetActive(true);
            mLockLayerGo.GetComponent<LockLayer>().ShowLockLayer(mMaleRoleName, Store.StoreType.Costumes, mLockLayerGo);
        }
        return !isPurchased;
    }

    /// <summary>
    /// Chinese uses the role's IsLocked_cn flag; every other language uses IsLocked.
    /// </summary>
    protected bool IsLockByLanguage()
    {
        bool a;
        string language = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if(language == "chinese")
        {
            a= MaleRoleTemplate.Tem(mMaleRoleName).IsLocked_cn;
        }
        else
        {
            a= MaleRoleTemplate.Tem(mMaleRoleName).IsLocked;
        }
        return a;
    }

    /// <summary>
    /// True as soon as any of slots 1 to 4 is flagged as earned for the current role.
    /// </summary>
    protected bool IsMaleHavePhoto()
    {
        bool isHavePhoto=false;
        for (int i = 1; i < 5; ++i)
        {
            if (IsHadPhoto(mMaleRoleName, i)) 
            {
                isHavePhoto=true ;
                break;
            }
        }
        return isHavePhoto;
    }

}
