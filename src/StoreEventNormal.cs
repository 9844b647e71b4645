/*
 * Sets a store display bar's item count from unlock status, at start and again after each purchase
 * or reward-video close. The count is unLockNum when WJUtils.IsInAppPurchased is true for the
 * store type's IAP id with the GetAll id. Otherwise it is getFreeNum when getFreeKey has a
 * recorded video unlock, and lockNum in all other cases; with the defaults these are 7, 4 and 3.
 */
using UnityEngine;
using DG.Tweening;

public class StoreEventNormal : StoreEventBase
{
	public DisplayBar bar;
    public Store.StoreType type;
    public int lockNum = 3;
    public int getFreeNum = 4;
	public int unLockNum = 7;
	public string getFreeKey = "ItemGetfreeP001";

	private void Start()
	{
		base.Start ();
		// A missing bar is only logged.
		if(!bar)
			Debug.LogError ("NO Bar");
		
		bool isDressAllUnlock = WJUtils.IsInAppPurchased(StoreTemplate.Tem(type.ToString()).IapId, StoreTemplate.Tem("GetAll").IapId);
		if (isDressAllUnlock) {
			bar.currentItemNum = unLockNum;
		}
		else
		{
			//激活"赢取当前物品"时，设置
			bar.currentItemNum = lockNum;
		}
		if (!isDressAllUnlock) {
			bool isUnlock = WJUtils.IsGetFreeUnlocked(getFreeKey);
			if (isUnlock) {
				bar.currentItemNum = getFreeNum;
			} else {
				bar.currentItemNum = lockNum;
			}
		}
	}

	protected override void OnNotifyPurchased()
    {
        bool isDressAllUnlock = WJUtils.IsInAppPurchased(StoreTemplate.Tem(type.ToString()).IapId, StoreTemplate.Tem("GetAll").IapId);
		if (isDressAllUnlock)
        {
			bar.currentItemNum = unLockNum;
        }
        else
        {
            // Same order as in Start: the purchase check first, then the video unlock.
            bar.currentItemNum = WJUtils.IsGetFreeUnlocked(getFreeKey) ? getFreeNum : lockNum;
        }
    }

	protected override void OnNotifyGetFreeVideoClose(string getFreeLockKey,int rewarded)
    {
        // The same rule as after a purchase: the bought pack first, then the video unlock.
        OnNotifyPurchased();
    }
}
