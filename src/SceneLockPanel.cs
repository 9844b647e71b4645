/*
 * Blocks a locked scene until it is bought or unlocked for free. Popup sets the lock key and store
 * type and shows the panel. Start delays the lock button and mini store by one second and shows a
 * get-free button after 1.5 seconds. Each second it checks purchases and GetFreePanel's unlock
 * flag. When either passes, it hides the panel, runs eventCallBack and destroys itself.
 */
using UnityEngine;

public class SceneLockPanel : PopupBoxBase
{
    public string LockKey = null;
    public Store.StoreType storeType;
    
    protected UIButton mLockBtn = null;
    protected UIButton mGetFreeBtn = null;
    /// <summary>
    /// Runs after the panel hides because the scene became available, before it is destroyed.
    /// </summary>
    public ED_Void eventCallBack = null;
    
    
    public static SceneLockPanel Popup(string _lockKey, Store.StoreType _storeType)
    {
        SceneLockPanel p = WJUtils.InstantiatePrefab("UI/GetFree/Prefabs/SceneLockPanel", GameObject.Find("UI Root")).AddComponent<SceneLockPanel>();
        p.LockKey = _lockKey;
        p.storeType = _storeType;
        // Turns the popup sound off for this panel.
        p.haveSound = false;
        p.Show(0.3f, null, PopupBoxBase.PopupMode.ScaleOutback);
        p.InitImage();

        return p;
    }

    void Start()
    {
        mLockBtn = WJUtils.FindComponent<UIButton>(gameObject, "lock");
        mLockBtn.onClick.Add(new EventDelegate(this, "OnClickLock"));
        // Clicks on the lock are blocked until the mini store first opens.
        mLockBtn.GetComponent<BoxCollider>().enabled = false;
        
        mGetFreeBtn = WJUtils.FindComponent<UIButton>(gameObject, "getfree");
        mGetFreeBtn.onClick.Add(new EventDelegate(this, "OnClickGetFree"));
        mGetFreeBtn.gameObject.SetActive(false);
        
        OnRefreshUI();
        InvokeRepeating("OnRefreshUI", 1f, 1f);
        // Opens the mini store after one second and re-enables the lock button.
        Invoke("OnShowMiniStore", 1f);
        Invoke("OnShowGetFree", 1.5f);
    }
    
    private void OnShowMiniStore()
    {
        mLockBtn.GetComponent<BoxCollider>().enabled = true;
        
        Store.ShowMiniStore(storeType);
    }
    
    private void OnShowGetFree()
    {
        // Shown only when video get-free is enabled.
        if (Common.IsEnableVideoGetFree ()) {
            mGetFreeBtn.gameObject.SetActive(true);
        }
    }
    
    private void OnClickClose()
    {
        Hide();
    }
    
    private void OnClickLock()
    {
        Store.ShowMiniStore(storeType);
    }
    
    private void OnClickGetFree()
    {
        // A claim in GetFreePanel sets the flag checked in OnRefreshUI, so this panel closes
        // within about a second.
        GetFreePanel.Popup(LockKey);
    }

    private void OnRefreshUI()
    {
        bool isPurchased = false;
        // Store types other than these three never count as purchased here, so only the get-free
        // flag can release them.
        if(storeType == Store.StoreType.Spa){
            isPurchased = Common.IsSpaPurchased();
        }else if(storeType == Store.StoreType.Studio)
        {
            isPurchased = Common.IsStudioPurchased();
            
        }else if(storeType == Store.StoreType.Nail)
        {
            isPurchased = Common.IsNailPurchased();
        }
        
        if(isPurchased || GetFreePanel.IsUnlock(LockKey))
        {
            // Stops polling so Hide is not triggered again on later ticks.
            CancelInvoke("OnRefreshUI");
            
            Hide(delegate(){
                if(eventCallBack != null)
                {
                    eventCallBack();
                }
                Destroy(gameObject);
            }, false);
        }
    }
    private void InitImage(){
        PopImage img = GetComponentInChildren<PopImage>();
        img.InitImage(storeType);
    }
}
