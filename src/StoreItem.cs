/*
 * One purchasable entry inside a Store. Its GameObject name is the key for the StoreTemplate
 * lookup that gives the purchase id, and for choosing which purchased-state check to run. Start
 * finds the owning Store and the BG, price and Purchased children, overlays a shade copied from
 * the background, wires the button to OnClickBuy and registers with the Store. After a purchase,
 * Store calls Dirty on every registered item, and OnDoRefresh shows either the price or the
 * purchased marker.
 */
using UnityEngine;

public class StoreItem : DirtyObject
{
    /// <summary>
    /// True when BG carries a UISprite; otherwise BG is read as a UITexture and the shade is built
    /// from that.
    /// </summary>
    protected bool isUISprite = true;
    protected UISprite mBackground;
    protected UITexture mBackground02;
    protected UILabel mPrice;
    protected UISprite mPurchased;
    protected UIButton mButton;

    /// <summary>
    /// The nearest Store among the parents. The item registers with it and forwards purchase
    /// results to it.
    /// </summary>
    public Store TargetStore;
    public bool LowScoreItem = false;
    void Start()
    {
        this.TargetStore = NGUITools.FindInParents<Store>(this.gameObject);

        mBackground = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "BG").GetComponent<UISprite>();

        // GetComponent returns null when BG has no UISprite, which switches to the texture path.
        if (mBackground == null)
        {
            isUISprite = false;
            mBackground02 = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "BG").GetComponent<UITexture>();
        }
        this.mPrice = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "price").GetComponent<UILabel>();
        this.mPurchased = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Purchased").GetComponent<UISprite>();

        this.mButton = this.GetComponent<UIButton>();

        // The shade is a child of the Purchased marker, so it shows only while the marker is
        // active, that is, once the item is bought.
        GameObject goShade = WJUtils.InstantiatePrefab("UI/Prefabs/P002/storeShade", this.mPurchased.gameObject);

        if (isUISprite)
        {
            UISprite shade = goShade.GetComponent<UISprite>();
            shade.spriteName = mBackground.spriteName;
            shade.height = mBackground.height;
            shade.width = mBackground.width;
        }
        else
        {
            // Undoes the marker's rotation for the shade. For example, a marker tilted 15 degrees
            // gets a shade at -15, keeping the shade aligned with the unrotated background.
            goShade.transform.localEulerAngles = this.mPurchased.transform.localEulerAngles * -1f;

            // The prefab's sprite is switched off, and a UITexture added beside it copies the
            // background texture and size.
            goShade.GetComponent<UISprite>().enabled=false;
            UITexture  shade =goShade.AddComponent<UITexture>();
             shade.mainTexture=    mBackground02.mainTexture;
             shade.height= mBackground02.height;
            shade.width = mBackground02.width;
        }

        this.mButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));

        // Registering lets Store.OnNotifyIapCallback reach this item with Dirty after a purchase.
        TargetStore.StoreItems.Add(this);
    }

    protected void OnClickBuy()
    {
        Common.PlaySoundEffect("Common:003");

        StoreTemplate st = StoreTemplate.Tem(this.gameObject.name);
        // Recorded before the purchase starts so OnNotifyIapCallback can tell a buy-all from a
        // single item.
        Store.ClickItem = this.gameObject;
        // The callback does not check callbackTag itself; it forwards it to
        // TargetStore.OnNotifyIapCallback, which decides whether to refresh and close.
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, st.IapId, (int callbackTag, string callbackValue) =>
        {
            Common.PlaySoundEffect("P024:001");
            string name= this.gameObject.name;
            // Every listed item name plays the same sound; a name outside the list plays none.
            if (name == "GetAll")
            {
                Common.PlaySoundEffect("Common:14");
            }else if(name== "NoAds")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Spa")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Studio")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Restaurant")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Actions")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Costumes")
            {
                Common.PlaySoundEffect("Common:14");
            }
            else if (name == "Nail")
            {
                Common.PlaySoundEffect("Common:14");
            }
            TargetStore.OnNotifyIapCallback(callbackTag, callbackValue);
            Debug.Log("<color=red>解锁 #######  </color>" + callbackValue);
            WJUtils.UmengEvent("purchased", callbackValue);
            WJUtils.UmengEvent("buyItems");

        });
    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();

        // The template key selects the purchased check; a key outside the list logs an error and
        // leaves the item unpurchased.
        StoreTemplate st = StoreTemplate.Tem(this.gameObject.name);
        bool isPurchased = false;
        #region

        if (st.key == "GetAll")
        {
            isPurchased = Common.IsInAppPurchased();
        }
        else if (st.key == "NoAds")
        {
            isPurchased = WJUtils.IsAdsRemoved();
        }
        else if (st.key == "Spa")
        {
            isPurchased = Common.IsSpaPurchased();
        }
        else if (st.key == "Studio")
        {
            isPurchased = Common.IsStudioPurchased();
        }
        else if (st.key == "Restaurant")
        {
            isPurchased = Common.IsRestaurantPurchased();
        }
        else if (st.key == "Actions")
        {
            isPurchased = Common.IsActionsPurchased();
        }
        else if (st.key == "Costumes")
        {
            isPurchased = Common.IsCostumesPurchased();
        }
        else if (st.key == "Nail")
        {
            isPurchased = Common.IsNailPurchased();
        }
        else
        {
            Debug.LogError("商店项名字错误，不是一个商店项！！！");
        }
        #endregion
        
        Debug.LogFormat(" <color=yellow > st.key = {0} ; isPurchased = {1}  </color> ", st.key, isPurchased);
        if (isPurchased)
        {
            mPurchased.gameObject.SetActive(true);
            mPrice.transform.parent.gameObject.SetActive(false);
            // Removes the handler added in Start, so a bought item no longer starts a purchase
            // when tapped.
            mButton.onClick.Remove(new EventDelegate(this, "OnClickBuy"));
        }
        else
        {
            mPurchased.gameObject.SetActive(false);
            mPrice.transform.parent.gameObject.SetActive(true);
            // The price text comes from the product price for the template's purchase id.
            mPrice.text = Common.GetProductPriceByIapId(st.IapId);
        }


        if (st.key == "NoAds" && isPurchased )
        {
            // A bought NoAds item is removed from view entirely instead of showing the purchased
            // marker.
            this.gameObject.SetActive(false);
        }
    }
}
