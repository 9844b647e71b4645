/*
 * Swaps this object's texture and fades an "ice" sprite out while a "water" sprite fades in. Start
 * caches the texture and the two child sprites, so ChangeTexture must not be called before it;
 * haveChanged records that the swap has started.
 */
using UnityEngine;
using DG.Tweening;

public class IceInformation : MonoBehaviour
{

    protected UITexture mMak;
    protected UISprite mIce;
    protected UISprite mWater;
    public bool haveChanged = false;
    protected string path = "Entities/Item/Texture/Spa/";
    // Use this for initialization
    void Start()
    {
        mMak = GetComponent<UITexture>();
        mIce = WJUtils.FindGameObjectByName(this.gameObject, "ice").GetComponent<UISprite>();
        mWater = WJUtils.FindGameObjectByName(this.gameObject, "water").GetComponent<UISprite>();
    }
    /// <summary>
    /// Ice is drawn above water; ice fades to 0 over 2 s and is then deactivated, while water fades
    /// from 0 to 1 between 1 s and 2 s, so the two overlap during the second second.
    /// </summary>
    public void ChangeTexture(bool isStartChannge = true)
    {
        if (isStartChannge)
        {
            haveChanged = true;
            AddTexture(mMak, "Entities/Character/Texture/Clean");
            mIce.depth = 2;
            mWater.depth = 1;
            mWater.alpha = 0;
            mIce.enabled = true;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(DOTween.To(() => mIce.alpha, al => { mIce.alpha = al; }, 0, 2f).OnComplete(() => { mIce.gameObject.SetActive(false); }));
            sequence.Insert(1, DOTween.To(() => mWater.alpha, al => { mWater.alpha = al; }, 1, 1f));
        }
    }


    /// <summary>
    /// Loads the texture from Resources and resizes the widget to the texture's pixel size.
    /// </summary>
    protected void AddTexture(UITexture go, string name)
    {
        go.mainTexture = Resources.Load(name) as Texture2D;
        go.MakePixelPerfect();
    }
}
