/*
 * Animates one heart that fades in, flies to the HeartProgressBar and fades out, then adds its
 * value to the bar. CreateHeart instantiates the prefab under "UI Root", adds this component,
 * stores the value and callback, and calls Show. Awake runs inside AddComponent, so the bar, heart
 * and trail references are ready before Show. The steps chain through tween callbacks: Show (0.3 s
 * fade in, trail on), FlyToTarget (0.8 s move, sound, trail off), then Hide (0.3 s fade out,
 * destroy, IncreaseValue). The callback receives the bar's value on its next changeFinish.
 */
using UnityEngine;

using DG.Tweening;

public class FlyHeart : MonoBehaviour {

    private HeartProgressBar mHeartProgressBar;

    private GameObject mHeart;

    private GameObject mTrail;

    private Vector3 mDestPos = Vector3.zero;

    public ED_Void_F mOnHide;

    public float mValue;
    // Use this for initialization
    void Awake()
    {
        mHeartProgressBar = GameObject.Find("HeartProgressBar").GetComponent<HeartProgressBar>();
        // Every live heart subscribes until the next finish of the shared bar, so mOnHide fires once.
        mHeartProgressBar.changeFinish += ChangeFinish;
        // The destination is read once here, so moving the bar later does not redirect a heart
        // that already exists.
        mDestPos = mHeartProgressBar.transform.position;

        mHeart = WJUtils.FindGameObjectByName(gameObject,"Heart");
        UISprite heartSprite = mHeart.GetComponent<UISprite>();
        // Starting fully transparent lets Show fade from clear white to opaque white.
        heartSprite.color = new Color(1, 1, 1, 0);

        mTrail = WJUtils.FindGameObjectByName(mHeart, "Trail");
        mTrail.SetActive(false);
    }
	// Use this for initialization
	void Start () {
		
	}
    protected void FlyToTarget()
    {
        UISprite heartSprite = mHeart.GetComponent<UISprite>();

        Tween moveTween = mHeart.transform.DOMove(mDestPos, 0.8f).SetEase(Ease.InOutSine).OnComplete(()=>{
            Common.PlaySoundEffect("Common:009");
            mTrail.SetActive(false);
            Hide();
        });
        

    }
    protected void ChangeFinish()
    {
        mHeartProgressBar.changeFinish -= ChangeFinish;
        if (mOnHide != null)
        {
            mOnHide(mHeartProgressBar.GetCurProgressBarValue());
        }
    }
    public static void CreateHeart(float value, ED_Void_F callback)
    {
        FlyHeart heart = WJUtils.InstantiatePrefab("UI/Prefabs/FlyHeart", GameObject.Find("UI Root")).AddComponent<FlyHeart>();
        heart.mOnHide += callback;
        heart.mValue = value;
        heart.Show();
    }
    public void Show()
    {
        UISprite heartSprite = mHeart.GetComponent<UISprite>();
        Tween alphaIn = DOTween.To(() => heartSprite.color, color => heartSprite.color = color, Color.white, 0.3f)
                    .SetEase(Ease.InOutSine).OnComplete(()=> {
                        mTrail.SetActive(true);
                        FlyToTarget();
                    });
    }
    public void Hide()
    {
        UISprite heartSprite = mHeart.GetComponent<UISprite>();
        Tween alphaOut = DOTween.To(() => heartSprite.color, color => heartSprite.color = color, Color.clear, 0.3f)
                    .SetEase(Ease.OutSine).OnComplete(()=> {

                        // Destroy takes effect at the end of the frame, so IncreaseValue still
                        // runs. Its tween later raises changeFinish, which reaches ChangeFinish.
                        Destroy(gameObject);

                        mHeartProgressBar.IncreaseValue(mValue);
                    });
    }


}
