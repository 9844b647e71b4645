/*
 * Drives an NGUI progress bar between 0 and 1 with tweened changes, particle effects and sounds.
 * IncreaseValue adds to a clamped target and tweens toward it through ChangeValueTo, which raises
 * changeFinish when done. ChangeValue tweens to an absolute value and raises AddFinish only when
 * the bar first passes 0.99. hasSoundPlayed keeps the full-bar sound and AppraiseStart to once,
 * until ResetProgressBar clears it along with the value, target, effects and heart sprites.
 */
using UnityEngine;

using DG.Tweening;

public class HeartProgressBar : MonoBehaviour {

    private ParticleSystem mGeneral_fly;

    private ParticleSystem mGeneral_proIdle;

    private ParticleSystem mGeneral_down;

    private UIProgressBar mProgressBar;

    /// <summary>
    /// This is the target the bar is heading for, kept apart from mProgressBar.value so that
    /// increases arriving mid-tween add to the target, not to a partly animated value.
    /// </summary>
    private float mWillProgressValue;
    public ED_Void changeFinish;

    private bool hasSoundPlayed;

    public ED_Void AddFinish;

    public bool NeedPlaySound = true;  //是否需要播放红心声音

    // Use this for initialization
    void Awake () {
        mGeneral_fly = WJUtils.FindGameObjectByName(gameObject, "general_fly").GetComponent<ParticleSystem>();
        mGeneral_proIdle = WJUtils.FindGameObjectByName(gameObject, "general_Idlepro").GetComponent<ParticleSystem>();
        mGeneral_down = WJUtils.FindGameObjectByName(gameObject, "general_down").GetComponent<ParticleSystem>();
        mProgressBar = gameObject.GetComponent<UIProgressBar>();
        mProgressBar.value = 0;

        mWillProgressValue = 0;
    }
	
	void Start ()
    {
	}

    void Update()
    {

    }
    protected void PlayEffect()
    {
        mGeneral_proIdle.Play();
    }
    protected void StopEffect()
    {
        mGeneral_proIdle.Stop();
        mGeneral_down.Stop();
    }
    protected void PlayFlyEffect()
    {
        // Places the fly effect at the fill edge: with width 400 and value 0.25, x = 21 - 400 *
        // (0.5 - 0.25) = -79, and at value 0.5, x is 21.
        Vector3 v = new Vector3(21f - mProgressBar.foregroundWidget.width * (0.5f - mProgressBar.value), 0, 0);
        mGeneral_fly.transform.localPosition = v;
        if (mGeneral_fly.gameObject.activeSelf)
        {
            mGeneral_fly.Play();
        }
    }
    protected void StopFlyEffect()
    {
        if (mGeneral_fly.gameObject.activeSelf)
        {
            mGeneral_fly.Stop();
        }
    }
    public void ChangeValueTo(float newValue)
    {
        PlayEffect();
        Tween heartTween = DOTween.To(() => mProgressBar.value, value => mProgressBar.value = value, newValue, 0.3f)
                        .SetEase(Ease.OutExpo)
                        .OnComplete(()=>
                        {
                            
                            StopFlyEffect();
                            PlayFlyEffect();

                            StopEffect();
                            // The tween ends at newValue, so this fires when the target is above
                            // 0.99, for example after IncreaseValue clamps a sum to 1.
                            if (mProgressBar.value > 0.99f && !hasSoundPlayed)
                            {
                                hasSoundPlayed = true;
                                Common.PlaySoundEffect("Common:004");
                                AppraiseStart();

                            }
                            // Raised after every completed tween, full or not. The invocation list
                            // is fixed when the call starts, so each FlyHeart handler runs once
                            // even though it removes itself here.
                            if (changeFinish !=null)
                            {
                                changeFinish();
                            }
                        })
                         .OnStart(()=>
                         {
                             //防止重复播放
                             if (NeedPlaySound)
                             {
                                 Common.PlaySoundEffect("Common:005");
                             }
                             
                         } 
                         );
    }
    public void IncreaseValue(float increase)
    {
        mWillProgressValue += increase;
        // Example: a target of 0.8 plus 0.3 clamps to 1, and a negative increase can lower the
        // target but never below 0.
        mWillProgressValue = Mathf.Clamp(mWillProgressValue, 0, 1);
        // When the target already equals the bar, no tween runs and changeFinish is not raised; a
        // full bar only replays the down effect.
        if (mProgressBar.value == mWillProgressValue)
        {
            if (mProgressBar.value > 0.99f)
            {
                mGeneral_down.Play();
            }
            return;
        }
        ChangeValueTo(mWillProgressValue);
    }
    public float GetCurProgressBarValue()
    {
        return mProgressBar.value;
    }
    public void StopGeneralEffect()
    {
        mGeneral_proIdle.Stop();
        mGeneral_down.Stop();
        mGeneral_fly.Stop();
    }
    public void ResetProgressBar()
    {
        mProgressBar.value = 0.0f;
        mWillProgressValue = 0.0f;
        StopGeneralEffect();
        hasSoundPlayed = false;
        WJUtils.FindGameObjectByName(gameObject, "Heart00").GetComponent<UISprite>().spriteName = "progress_star02";
        WJUtils.FindGameObjectByName(gameObject, "Heart01").GetComponent<UISprite>().spriteName = "progress_star02";
        WJUtils.FindGameObjectByName(gameObject, "Heart02").GetComponent<UISprite>().spriteName = "progress_star02";
    }
    /// <summary>
    /// Unlike ChangeValueTo, this never raises changeFinish and keeps the idle effect running
    /// unless the bar fills. It leaves mWillProgressValue unchanged, so a later IncreaseValue adds
    /// to the previous target.
    /// </summary>
    public void ChangeValue(float newValue)
    {
        PlayEffect();
        Tween heartTween = DOTween.To(() => mProgressBar.value, value => mProgressBar.value = value, newValue, 0.3f)
                        .SetEase(Ease.OutExpo)
                        .OnComplete(()=>
                        {
                            StopFlyEffect();
                            PlayFlyEffect();

                            if (mProgressBar.value > 0.99f && !hasSoundPlayed)
                            {
                                hasSoundPlayed = true;
                                Common.PlaySoundEffect("Common:004");
                                
                                mGeneral_down.Play();
                                mGeneral_proIdle.Stop();
                                Debug.Log("满了");
                                if (AddFinish != null)
                                {
                                    AddFinish();
                                }
                                
                                AppraiseStart();


                            }
                        })
                         .OnStart(()=>
                         {
                             //防止重复播放
                             if (NeedPlaySound)
                             {
                                 Common.PlaySoundEffect("Common:005");
                             }
                             
                         }  
                         );
    }
    /// <summary>
    /// Advances the static AppraiseStart only when IsFirstRunMainScene is false: 0 becomes 2 and 1
    /// becomes 3, and any other value is left as is.
    /// </summary>
    protected void AppraiseStart()
    {
        if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene() && GameProgressData.AppraiseStart == 0)
        {
            GameProgressData.AppraiseStart = 2;
        }
        else if (!Singleton<GameProgressData>.Instance.IsFirstRunMainScene() && GameProgressData.AppraiseStart == 1)
        {
            GameProgressData.AppraiseStart = 3;
        }
    }
}
