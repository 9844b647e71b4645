using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sets how many items the store bar shows as unlocked: unLockNum once bought, getFreeNum after the
/// video unlock, otherwise lockNum.
/// </summary>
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
		if(!bar)
			Debug.LogError ("NO Bar");
		
		// Start always checks the "Actions" pack while OnNotifyPurchased checks the pack named by
		// type.
		bool isDressAllUnlock = WJUtils.IsInAppPurchased(StoreTemplate.Tem("Actions").IapId, StoreTemplate.Tem("GetAll").IapId);
		if (isDressAllUnlock) {
			bar.currentItemNum = unLockNum;
		}
		else
		{
			//激活"赢取当前物品"时，设置
			bar.currentItemNum = lockNum;
		}
		// Without the purchase the video state decides, so the value set above is replaced in that
		// case.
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
            bar.currentItemNum = lockNum;
        }
    }

	protected override void OnNotifyGetFreeVideoClose(string getFreeLockKey,int rewarded)
    {
        // Ignores a purchase, so after a video this can show fewer items than unLockNum even when
        // everything is bought.
        bool isUnlock = WJUtils.IsGetFreeUnlocked(getFreeKey);
		if(isUnlock)
        {
			bar.currentItemNum = getFreeNum;
		}
		else
        {
			bar.currentItemNum = lockNum;
		}
    }
}
