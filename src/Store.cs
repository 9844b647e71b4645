/*
 * A store popup built on PopupBoxBase. Static entry points instantiate one of three store prefabs
 * under "UI Root/Screen_Center", and each new instance wires its buttons and shows itself from
 * SuperAwake with the ScaleOutbackWithAlpha animation. Static fields (curStore, RecoverOtherStore,
 * ClickItem, CanStatistics) are shared by all instances, so closing one store can open another:
 * GotoBigStore records the current store and closes, and OnClickClose decides from those fields
 * which store to open next. Purchase and restore results arrive in OnNotifyIapCallback, which
 * marks every registered StoreItem dirty, raises OnStorePurchasedCallback and schedules a close
 * one second later.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Store : PopupBoxBase
{
    /// <summary>
    /// These tags go with the in-app purchase and restore calls and come back in
    /// OnNotifyIapCallback, which uses them to tell a restore result from a purchase result.
    /// </summary>
    public const int RESTORE_TAG = 9001;
    public const int PURCHASED_TAG = 9002;
    /// <summary>
    /// The names double as child object names looked up in ShowMiniStore through ToString, and
    /// their int values are kept in RecoverOtherStore; GetAll is 0, which RecoverOtherStore treats
    /// as nothing to reopen.
    /// </summary>
    public enum StoreType
    {
        GetAll,
        NoAds,
        Spa,
        Studio,
        Restaurant,
        Actions,
        Costumes,
        Nail,
        LowScore,
        None,
    }

    public delegate void EventStore();
    /// <summary>
    /// These events are static, so a subscriber hears every Store instance's show, hide and
    /// purchase.
    /// </summary>
    public static event EventStore OnShow;
    public static event EventStore OnHide;
    public static event EventStore OnStorePurchasedCallback;
    /// <summary>
    /// Set by each Show* entry point to the kind of store most recently created, and read in
    /// OnClickClose to choose what opens next.
    /// </summary>
    public static StoreType curStore = StoreType.None;

    public static bool CanStatistics;
    /// <summary>
    /// Set by StoreItem.OnClickBuy to the clicked item; its name decides between buy-all and
    /// single-item scoring. Nothing here clears it.
    /// </summary>
    public static GameObject ClickItem;

    public static void NotifyPurchasedCallback()
    {
        if (Store.OnStorePurchasedCallback != null)
            Store.OnStorePurchasedCallback();
    }


    public static void ShowMainStore()
    {
        Store store = Store.Create("UI/Prefabs/P024/p024_Store");

        Store.curStore = StoreType.GetAll;
      Debug.Log("ShowMainStore");
        var itemList= WJUtils.FindComponent<UIScrollView>(store.gameObject,"ItemList");

     
         WJNGUITools.ScrollViewAutoScroll(itemList,3f,0.5f);

    }

    public static void ShowMiniStore(StoreType type)
    {
        WJUtils.UmengEvent("buyItemsIn");
        Store store = Store.Create("UI/Prefabs/P024/p024_MiniStore");

        Store.curStore = type;
        CanStatistics = true;
        // The mini store prefab holds one item per StoreType under "Store", and only the one named
        // after type is activated; for example, ShowMiniStore(StoreType.Spa) activates the child
        // "Spa".
        GameObject storeItems = WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "Store");

        StoreItem curItem = WJUtils.FindComponent<StoreItem>(storeItems, type.ToString());

        curItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// The StoreType, as an int, to reopen when the main store closes; it stays 0 (GetAll) when
    /// nothing is pending.
    /// </summary>
    public static int RecoverOtherStore = 0;
    public static void ShowLowScoreStore(StoreType type = StoreType.GetAll)
    {
        Store store = Store.Create("UI/Prefabs/P024/p024_Store_lowscore");

        Store.curStore = StoreType.LowScore;
        // The low-score prefab has one generic "StoreItem" child. It is flagged and renamed after
        // type (by default "GetAll"), because StoreItem picks its template and purchase id by
        // object name.
        GameObject storeItems = WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "StoreItem");
        var item = storeItems.GetComponent<StoreItem>();
        item.LowScoreItem = true;
        storeItems.name = type.ToString();
    }


    /*---------------------------------------------------------------------------*/

    protected List<StoreItem> mStoreItems = new List<StoreItem>();
    protected UIButton mBtnRestore, mBtnBuyAll;
    protected UIButton mBtnClose;
    protected bool mIsAdsVisible;

    /*---------------------------------------------------------------------------*/
    [HideInInspector]
    public List<StoreItem> StoreItems = new List<StoreItem>();

    protected static Store Create(string prefabName)
    {
        GameObject root_screen_center = GameObject.Find("UI Root/Screen_Center");

        return WJUtils.InstantiatePrefab(prefabName, root_screen_center).GetComponent<Store>();
    }

    /*---------------------------------------------------------------------------*/
    protected override void SuperAwake()
    {
        base.SuperAwake();
           
        // Buttons are wired before Show so they are ready when the popup appears.
        this.Init();

        // Ad visibility is sampled once. OnBeginShow hides ads and OnHidedOver brings them back
        // only if they were visible at this point.
        this.mIsAdsVisible = WJUtils.IsAdsVisible();

        this.Show(() =>
        {
            if (Store.OnShow != null)
                Store.OnShow();
        }, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

       
        // Show animates only the content child, so moving the root here does not disturb the
        // running show tween.
        this.transform.localPosition = new Vector3(0f, 0f, -500f);
    }

   

    protected override void OnBeginShow()
    {
        base.OnBeginShow();

        if (this.mIsAdsVisible)
            WJUtils.HideAds();
    }

    protected override void OnHidedOver()
    {
        base.OnHidedOver();

        if (this.mIsAdsVisible)
            Common.ShowAdsLastPos();
    }

    protected override void OnBeginHide()
    {
        base.OnBeginHide();

        CanStatistics = false;
    }

    protected void OnClickRestore()
    {
        Debug.Log("  ######################### OnClickRestore     ");
        Common.PlaySoundEffect("Common:003");
        // The result comes back to OnNotifyIapCallback tagged RESTORE_TAG.
        WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
    }

    protected void OnClickClose()
    {
        Common.PlaySoundEffect("Common:002");
        // Cancels the automatic close scheduled by OnNotifyIapCallback, so a manual close is not
        // followed by a second Hide one second later.
        CancelInvoke("OnClickClose");

        // autoDestroy is true, so the next store is created inside this callback just before the
        // current instance is destroyed.
        this.Hide(() =>
        {
            if (Store.OnHide != null)
                Store.OnHide();

            // Example: in a Spa mini store, GotoBigStore sets RecoverOtherStore to 2, and closing
            // takes the else branch and opens the main store. Closing the main store then sees 2,
            // reopens the Spa mini store and resets the value to 0.
            if (Store.curStore == StoreType.GetAll)
            {
                if (RecoverOtherStore != (int)StoreType.GetAll)
                {   
                    Debug.Log("RecoverOtherStore" + (StoreType)RecoverOtherStore);
                    if (RecoverOtherStore == (int)StoreType.LowScore)
                    {
                        ShowLowScoreStore(StoreType.GetAll);
                    }
                    else
                    {
                        ShowMiniStore((StoreType)RecoverOtherStore);
                    }
                    RecoverOtherStore = (int)StoreType.GetAll;
                }
            }
            else
            {
                Debug.Log("+++++++: " + Store.curStore);
                if (RecoverOtherStore != (int)StoreType.GetAll)
               {
                    ShowMainStore();
                }
                 
            }



        }, true);

       
    }

    protected void OnClickBuyAll()
    {
        // Opens the main store only after this store has finished hiding.
        this.Hide(() =>
        {
            CanStatistics = true;
            ShowMainStore();
        }, true);
    }

    #region Iap

    public void OnNotifyIapCallback(int callbackTag, string callbackValue)
    {
        Debug.Log("####################### callbackTag  ======== " + callbackTag);
        Debug.Log("####################### callbackValue  ========"+callbackValue+"#######");
        // Any purchase result is handled; a restore result is handled only when its value is "R".
        if (callbackTag == Store.PURCHASED_TAG || (callbackTag == Store.RESTORE_TAG && (callbackValue == "R")))
        {
            // Sound and particles play for a clicked item's purchase or a restore marked "R".
            if (ClickItem != null || (callbackTag == Store.RESTORE_TAG && (callbackValue == "R")))
            {
                Common.PlaySoundEffect("P024:001");
                Common.ShowParticles("Particles/P024/p024_Down", GameObject.Find("UI Root"), 5f, false);
            }
            // Scores only purchases with a recorded item: "GetAll" adds the buy-all score, and any
            // other name adds the single-item score.
            if (callbackTag == Store.PURCHASED_TAG && ClickItem != null)
            {
                if (ClickItem.name == "GetAll")
                {
                   
                    Singleton<GameProgressData>.Instance.AddBuyAllIapScore();
                    
                }
                else
                {
                    Singleton<GameProgressData>.Instance.AddBuyOneIapScore();
                }
            }
            Debug.Log(" <color=red>  refresh items.  </color> ");
            // Each StoreItem adds itself to this list in its Start; Dirty makes it recheck its
            // purchased state.
            for (int i = 0; i < StoreItems.Count; i++)
            {
                StoreItems[i].Dirty();
            }
            if (Store.OnStorePurchasedCallback != null)
                Store.OnStorePurchasedCallback();

            // Both branches replace any pending close with one that runs one second later, so
            // repeated callbacks still lead to a single close.
            if (Common.IsInAppPurchased())
            {
                Debug.Log(" <color=red>  Common.IsInAppPurchased()  Close  </color> ");
                CancelInvoke("OnClickClose");
                Invoke("OnClickClose", 1f);
            }
            else
            {
                CancelInvoke("OnClickClose");
                Invoke("OnClickClose", 1f);
            }
        }
    }

    #endregion
    protected void Init()
    {
        // Close must exist in every store prefab; Restore and BuyAll are looked up and wired only
        // when present.
        mBtnClose = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Close").GetComponent<UIButton>();
        this.mBtnClose.onClick.Add(new EventDelegate(this, "OnClickClose"));

        GameObject oubRestore = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Restore");
        if (oubRestore != null)
        {
            this.mBtnRestore = oubRestore.GetComponent<UIButton>();
            mBtnRestore.onClick.Add(new EventDelegate(this, "OnClickRestore"));
            if (GameProgressData.IsRestore() && mBtnRestore != null)
            {
                mBtnRestore.gameObject.SetActive(false);
            }
        }
        oubRestore = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "BuyAll");
        if (oubRestore != null)
        {
            this.mBtnBuyAll = oubRestore.GetComponent<UIButton>();
            this.mBtnBuyAll.onClick.Add(new EventDelegate(this, "OnClickBuyAll"));
        }
      

        if (this.mBtnRestore != null)
        {
            this.mBtnRestore.gameObject.SetActive(false);
        }
    }

    public void  GotoBigStore()
    {
        // Saves which store is open so that, after the main store opens and later closes,
        // OnClickClose can return to it.
        RecoverOtherStore = (int)Store.curStore;
        Debug.Log("GotoBigStore" + (StoreType)RecoverOtherStore);

        this.OnClickClose();
    }
}
