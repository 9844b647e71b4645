/// <summary>
/// Describe: 地图上浴室石头信息机关
/// </summary>
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Three stacked sprites (hot, mid, cold) found in Start. ChangeTexture swaps the mask texture and
/// fades hot and then mid to zero, leaving cold visible after about 3 s.
/// </summary>
public class StoneInformation : MonoBehaviour
{
    public UITexture mMask = null;
    public UISprite mHot = null;
    public UISprite mMid = null;
    public UISprite mCold = null;
    public string textureName;
    public string namePrefix;
    public string indexSuffix;

    protected string spaTexturePath = "Entities/Item/Texture/Spa/";
    protected Texture mTexture = null;

    protected bool isChange = false;
    /// <summary>
    /// The setter only ever enables the BoxCollider; setting false leaves the collider as it is.
    /// </summary>
    private bool canDrag = false;

    public bool IsChange
    {
        get { return isChange; }
        set { isChange = value; }
    }

    public bool CanDrag
    {
        get { return canDrag; }
        set
        {
            canDrag = value;
            if (value)
            {
                GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        mMask = GetComponent<UITexture>();
        mHot = WJUtils.FindGameObjectByName(gameObject, "hot").GetComponent<UISprite>();
        mMid = WJUtils.FindGameObjectByName(gameObject, "mid").GetComponent<UISprite>();
        mCold = WJUtils.FindGameObjectByName(gameObject, "cold").GetComponent<UISprite>();
        mTexture = GetComponent<UITexture>().mainTexture;
        textureName = mTexture.name;
        // The suffix is whatever follows the first '0' up to the next one: a name like "Stone03"
        // gives "3". A name without '0' has no element 1 and throws.
        string[] arrStr = gameObject.name.Split('0');
        namePrefix = "POO2_PR_";
        indexSuffix = arrStr[1];
    }

    /// <summary>
    /// false does nothing. Depths are set so hot draws over mid over cold, and alphas are reset to
    /// 1 before hot fades over 1.5 s.
    /// </summary>
    public void ChangeTexture(bool isStartChange = true)
    {
        if (isStartChange)
        {
            IsChange = true;
            mMask.mainTexture = Resources.Load<Texture2D>("Entities/Character/Texture/Clean");
            mHot.depth = 3;
            mMid.depth = 2;
            mCold.depth = 1;
            mHot.alpha = 1;
            mMid.alpha = 1;
            mCold.alpha = 1;
            DOTween.To(() => mHot.alpha, al => mHot.alpha = al, 0, 1.5f).OnComplete(() =>
            {
                mHot.gameObject.SetActive(false);
                MidChange();
            });
        }
    }

    protected void MidChange()
    {
        DOTween.To(() => mMid.alpha, al => mMid.alpha = al, 0, 1.5f).OnComplete(() =>
        {
            mMid.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Loads the path formed by spaTexturePath + namePrefix + name + indexSuffix, then resizes the
    /// texture to its native pixel size.
    /// </summary>
    protected void AddTexture(UITexture go, string name)
    {
        go.mainTexture = Resources.Load<Texture2D>(spaTexturePath + namePrefix + name + indexSuffix);
        go.MakePixelPerfect();
    }
}
