using UnityEngine;

/// <summary>
/// Base of the store listeners placed in a scene: from Start until it is destroyed it hears the
/// store's purchases and the close of every get-free reward video.
/// </summary>
public class StoreEventBase : MonoBehaviour
{
    protected void Start()
    {
        Store.OnStorePurchasedCallback += OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose += OnNotifyGetFreeVideoClose;
    }

    protected void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotifyGetFreeVideoClose;
    }

    protected virtual void OnNotifyPurchased()
    {
    }

    protected virtual void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
    {
    }
}
