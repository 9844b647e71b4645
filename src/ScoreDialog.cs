/*
 * Result popup that flies a given number of stars into shadow slots, then shows an encouragement
 * text and moves on either by button or automatically. ShowDialog instantiates the prefab and
 * stores the callbacks and the star count. Init, run from SuperStart, finds and hides the buttons,
 * stars and label. OnShowedOver starts a chain of StarFlyIn calls that ends in StarFlyEnd.
 * FirstFinishP006 and both click handlers leave through Hide, and each cancels the pending
 * automatic advance.
 */
using UnityEngine;
using DG.Tweening;

public class ScoreDialog : PopupBoxBase
{
    [HideInInspector] public P006Scenes curGame;

    [HideInInspector] public ED_Void clickNextBtnCallback;
    [HideInInspector] public ED_Void clickReplayBtnCallback;

    protected bool Clicked = false;
    protected bool mCanClick = false;

    protected GameObject mStars;
    protected GameObject mStarsShadow;

    protected UIButton mReplayBtn;
    protected UIButton mNextBtn;

    /// <summary>
    /// Set by ShowDialog; it must not exceed the child count of Stars or StarShadow, because
    /// StarFlyIn indexes both by the same index.
    /// </summary>
    protected int mStarCount;

    protected UILabel mEncourageLabel;

    protected ParticleSystem nextButtonParticleSystem;

    public static void ShowDialog(P006Scenes cur, ED_Void callback1, ED_Void callback2, int starCount)
    {
        var mUIRoot = GameObject.Find("UI Root");
        GameObject obj = NGUITools.AddChild(mUIRoot, Resources.Load("UI/Prefabs/P006/ScoreDialog") as GameObject);
        ScoreDialog dialog = obj.GetComponent<ScoreDialog>();
        dialog.curGame = cur;
        dialog.clickNextBtnCallback = callback1;
        dialog.clickReplayBtnCallback = callback2;
        dialog.mStarCount = starCount;
        dialog.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        Init();
    }

    protected void Init()
    {
        mStars = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Stars");
        mStarsShadow = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "StarShadow");

        mReplayBtn = WJUtils.FindComponent<UIButton>(gameObject, "ReplayButton");
        // The handler is bound by method name, so renaming OnClickReplayBtn or OnClickNextBtn
        // unbinds it without a compile error.
        mReplayBtn.onClick.Add(new EventDelegate(this, "OnClickReplayBtn"));
        mReplayBtn.gameObject.SetActive(false);

        mNextBtn = WJUtils.FindComponent<UIButton>(gameObject, "NextButton");
        mNextBtn.onClick.Add(new EventDelegate(this, "OnClickNextBtn"));
        mNextBtn.gameObject.SetActive(false);

        int childCount = mStars.transform.childCount;

        // Every star starts hidden; only the stars reached by StarFlyIn are shown again.
        for (int i = 0; i < childCount; i++)
        {
            mStars.transform.GetChild(i).gameObject.SetActive(false);
        }

        mEncourageLabel = WJUtils.FindComponent<UILabel>(gameObject, "Encourage");
        mEncourageLabel.gameObject.SetActive(false);

        nextButtonParticleSystem = WJUtils.FindComponent<ParticleSystem>(mNextBtn.gameObject, "general_idle_01_001");
    }

    protected override void OnShowedOver()
    {
        base.OnShowedOver();
        Debug.Log("mStarCount  ========= " + mStarCount);
        // With zero stars the flight is skipped and the result text appears at once.
        if (mStarCount > 0)
        {
            StarFlyIn(0);
        }
        else
        {
            StarFlyEnd();
        }
    }

    protected void StarFlyIn(int index)
    {
        //播放音效
        Common.PlaySoundEffect("P006:004"); 

        var mStar = mStars.transform.GetChild(index);
        mStar.gameObject.SetActive(true);
        // Each star starts above the panel at y 322, then spins two full turns backward on z while
        // it moves to its shadow slot over the same 0.5 seconds.
        mStar.transform.localPosition = new Vector3(0, 322, 0);
        DOTween.To((() =>
        {
            return mStar.transform.localEulerAngles;
        }),
        (x) =>
        {
            mStar.transform.localEulerAngles = x;
        }, mStar.transform.localEulerAngles + new Vector3(0, 0, -720), 0.5f);

        // When the star lands, the shadow's particle plays, the shadow sprite is hidden, and the
        // star's scale tween starts.
        mStar.transform.DOLocalMove(mStarsShadow.transform.GetChild(index).localPosition, 0.5f).OnComplete(() =>
        {
            var mShadowStar = mStarsShadow.transform.GetChild(index);
            ParticleSystem mShadowParticle = WJUtils.FindComponent<ParticleSystem>(mShadowStar.gameObject, "P006_Decorate02");
            mShadowParticle.Play();
            UISprite mShadowUISprite = mShadowStar.GetComponent<UISprite>();
            mShadowUISprite.enabled = false;

            TweenScale mTweenScale = mStar.GetComponent<TweenScale>();
            mTweenScale.enabled = true;

            index++;
            // The next star flies only after the previous one lands; with mStarCount 3 the chain
            // runs indices 0, 1 and 2 and then calls StarFlyEnd.
            if (index < mStarCount)
            {
                //播放音效
                Common.PlaySoundEffect("P006:004");
                StarFlyIn(index);
            }
            else
            {
                StarFlyEnd();
            }
        });
    }

    protected void StarFlyEnd()
    {
        // The text key is built from the count; for example, 2 stars gives "reward_002".
        string index = "reward_00" + mStarCount;
        mEncourageLabel.gameObject.SetActive(true);
        mEncourageLabel.text = StringsTemplate.Tem(index).text;
        if (mStarCount >= 1)
        {
            //录音播放
            Common.PlaySoundEffect("Common:026");
        }
        else
        {
            Common.PlaySoundEffect("Common:027");
        }

        // On the first run of the main scene the buttons stay hidden and the dialog advances by
        // itself after 1 second. Otherwise the buttons appear and it advances after 3 seconds
        // unless one is clicked first.
        if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            Invoke("FirstFinishP006", 1.0f);
        }
        else
        {
            mReplayBtn.gameObject.SetActive(true);
            mNextBtn.gameObject.SetActive(true);
            Invoke("FirstFinishP006", 3.0f);
        }

        nextButtonParticleSystem.Play();

        curGame.RolesPlayEnd();

        ParticleSystem MedalisParticle = WJUtils.FindComponent<ParticleSystem>(mEncourageLabel.gameObject, "P006_Medal");
        MedalisParticle.Play();
    }

    protected void OnClickNextBtn()
    {
        // Cancels the timed advance so the next callback is not triggered a second time.
        CancelInvoke("FirstFinishP006");
        nextButtonParticleSystem.Stop();
        Hide(()=> 
        {
            clickNextBtnCallback();        
        }, true);
    }

    protected void OnClickReplayBtn()
    {
        CancelInvoke("FirstFinishP006");
        Hide(()=> 
        {
            clickReplayBtnCallback(); 
        }, true);
    }

    /// <summary>
    /// Called by name through Invoke, and it leaves the same way as the Next button.
    /// </summary>
    protected void FirstFinishP006()
    {
        CancelInvoke("FirstFinishP006");

        Hide(()=> 
        {
            clickNextBtnCallback();          
        }, true);
    }
}
