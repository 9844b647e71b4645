using UnityEngine;

/// <summary>
/// A lock laid over a locked item: a tap opens the store for it (OnUnlockedBefore), and when the
/// store closes (OnUnlockedAfter) the lock goes away if the item has been bought meanwhile.
/// </summary>
public class LockObject : MonoBehaviour
{
    public Store.StoreType LockType = Store.StoreType.GetAll;

    public event ED_Void OnUnlockedBefore;
    public event ED_Void OnUnlockedAfter;

    protected bool mIsUnlocking;

    void Start()
    {
        if (IsUnlocked())
            Destroy(gameObject);
    }

    void OnEnable()
    {
        Store.OnHide += OnNotifyStoreClose;
    }

    void OnDisable()
    {
        Store.OnHide -= OnNotifyStoreClose;
    }

    void OnClick()
    {
        Common.PlaySoundEffect("Common:003");
        mIsUnlocking = true;
        if (OnUnlockedBefore != null)
            OnUnlockedBefore();
        if (LockType == Store.StoreType.GetAll)
            Store.ShowMainStore();
        else
            Store.ShowMiniStore(LockType);
    }

    protected void OnNotifyStoreClose()
    {
        // Only the store that this lock opened counts.
        if (!mIsUnlocking)
            return;
        mIsUnlocking = false;
        if (IsUnlocked())
            Destroy(gameObject);
        if (OnUnlockedAfter != null)
            OnUnlockedAfter();
    }

    protected bool IsUnlocked()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem(LockType.ToString()).IapId, StoreTemplate.Tem("GetAll").IapId);
    }
}
