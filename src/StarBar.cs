/*
 * Shows heart collection toward a goal of 2 as a filled sprite and a count label, and places them
 * each frame over a 3D object's screen position. Awake reads the count, sets fill and text, then
 * applies the purchase state, while ChangeValue tweens the fill after a reward. A completed in-app
 * purchase fills the bar and hides the label, both at Awake and whenever the store reports a
 * purchase.
 */
using DG.Tweening;
using UnityEngine;

public class StarBar : MonoBehaviour
{

    public GameObject position3D;
    [HideInInspector] public GameObject mStarIcon;
    protected UILabel info;

    protected UISprite bar;

    private float value;

    /// <summary>
    /// Setting Value writes the sprite's fillAmount directly, with no tween.
    /// </summary>
    public float Value
    {
        get { return value; }
        set
        {
            this.value = value;
            bar.fillAmount = value;
        }
    }

    void Awake()
    {
        Store.OnStorePurchasedCallback += DoRefresh;

        mStarIcon = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "starIcon");
       
        info = WJUtils.FindComponent<UILabel>(this.gameObject, "info");
        bar = WJUtils.FindComponent<UISprite>(this.gameObject, "Bar");

        int value = Singleton<GameProgressData>.Instance.GetCollectHeart();

        if (value >= 2)
        {
            this.Value = 1;
            info.text = value.ToString() + "/2";
        }
        else
        {
            // Integer math runs before the scale: 1 heart gives 1*100/2 = 50, then 0.5 fill; 0
            // hearts give 0.
            this.Value = (value * 100 / 2) * 0.01f;
            info.text = value.ToString() + "/2";
        }

        DoRefresh();

    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= DoRefresh;
    }

    protected void DoRefresh()
    {
        if (Common.IsInAppPurchased())
        {
            info.gameObject.SetActive(false);
            bar.fillAmount = 1;
        }

       
    }

    /// <summary>
    /// rewardHeart is the amount already included in the stored count. The fill tweens to 1 over
    /// 0.8 s only when this reward crossed from below 2 to 2 or more, e.g. 2 stored with a reward
    /// of 1; if the bar was already full, only the label changes.
    /// </summary>
    public void ChangeValue(int rewardHeart)
    {
        int value = Singleton<GameProgressData>.Instance.GetCollectHeart();
        if (value >= 2)
        { 
            if (value - rewardHeart < 2)
            {
                DOTween.To(() => bar.fillAmount, (float va) => { bar.fillAmount = va; }, 1, 0.8f);
            }
            info.text = value.ToString() + "/2";           
        }
        else
        {          
            DOTween.To(() => bar.fillAmount, (float va) => { bar.fillAmount = va; }, (value * 100 / 2) * 0.01f, 0.8f);              
            info.text = value.ToString() + "/2";
        }
    }

    void Update()
    {
        // Projects the 3D anchor to screen space with the main camera, then back into NGUI camera
        // space, keeping the bar's own z.
        Vector3 pos = Camera.main.WorldToScreenPoint(position3D.transform.position);
        pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
        pos.z = this.gameObject.transform.position.z;
        this.transform.position = pos;
    }
}
