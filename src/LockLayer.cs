/*
 * Shows a lock overlay for a male role and offers the main store, plus a reward-video option when
 * a video is ready and the role's template allows it. After it is shown, the overlay checks once
 * per second whether costumes were bought or GetFreePanel reports the role unlocked, then stops
 * checking and deactivates itself.
 */
using UnityEngine;

public class LockLayer : MonoBehaviour
{
    protected UIButton mLockBtn;
    protected UIButton mGetFreeBtn;

    public string LockKey;
    public Store.StoreType storeType;

	/// <summary>
	/// Writes the key and store type onto the LockLayer component of lockLayerGo, then refreshes
	/// and sets up the buttons of this instance.
	/// </summary>
	public void ShowLockLayer (string lockKey, Store.StoreType _storeType , GameObject lockLayerGo) {
        var temp = lockLayerGo.GetComponent<LockLayer>();
        temp.LockKey = lockKey;
        temp.storeType = _storeType;

        lockLayerGo.SetActive(true);
        OnRefreshUI();
        OnShowGetFree();
        CancelInvoke("OnRefreshUI");
        // An immediate refresh runs first. The one-second repeat then catches a purchase or video
        // unlock that happens while the overlay is open.
        InvokeRepeating("OnRefreshUI", 1.0f, 1.0f);
	}

    void Awake()
    {
         mLockBtn = WJUtils.FindComponent<UIButton>(gameObject, "Lock");
         mLockBtn.onClick.Add(new EventDelegate(this, "OnClickLock"));

         mGetFreeBtn = WJUtils.FindComponent<UIButton>(gameObject, "GetFree");
         mGetFreeBtn.onClick.Add(new EventDelegate(this, "OnClickGetFree"));
         // Stays hidden until OnShowGetFree finds a ready video.
         mGetFreeBtn.gameObject.SetActive(false);
    }

    void OnShowGetFree()
    {
        if (WJUtils.IsGetFreeRewardVideoReady(false) && CanGetFreeByLanguage())
        {
            mGetFreeBtn.gameObject.SetActive(true);
        }
        else
        {
            mGetFreeBtn.gameObject.SetActive(false); 
        }
    }

    void OnClickLock()
    {
        Store.ShowMainStore();
    }

     void OnClickGetFree()
     {
         GetFreePanel.Popup(LockKey);
     }

     void OnRefreshUI ()
     {
         
         Debug.Log("Common.IsCostumesPurchased()   ###1111 " + Common.IsCostumesPurchased());
         bool isPurchased = Common.IsCostumesPurchased() || GetFreePanel.IsMaleUnlock(this.LockKey);
         if (isPurchased)
         {
             Debug.Log("OnRefreshUI   #####22222   isPurchased " + isPurchased);
             // Polling stops before the object is deactivated, so the overlay does not keep
             // rechecking after it is gone.
             CancelInvoke("OnRefreshUI");
             this.gameObject.SetActive(false);

         }
     }

     /// <summary>
     /// Reads CanGetFree_cn when video get-free is enabled and CanGetFree otherwise, both from the
     /// template row of LockKey.
     /// </summary>
     protected bool CanGetFreeByLanguage() {
         bool canGetFree;
         if (Common.IsEnableVideoGetFree()) {
             canGetFree = MaleRoleTemplate.Tem(LockKey).CanGetFree_cn;
         } else {
             canGetFree = MaleRoleTemplate.Tem(LockKey).CanGetFree;
         }
         return canGetFree;
     }
 
}
