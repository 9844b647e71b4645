using System;
using System.Collections.Generic;
using UnityEngine;
using Platform;

/// <summary>
/// The maker's helpers: lookups under a GameObject, prefabs, conversions, screenshots, and every call
/// that reaches the phone platform (ads, billing, analytics, notifications, rating, e-mail, share,
/// native actions by number).
/// </summary>
public static class WJUtils
{
    public enum ChartboostLocation
    {
        Default,
    }

    public delegate void EventIapCallback(int callbackTag, string callbackValue);
    public delegate void EventGetFreeRewardVideoClose(string getFreeLockKey, int rewarded);

    /// <summary>Raised when a rewarded video closes; rewarded is 1 when the reward was earned.</summary>
    public static event EventGetFreeRewardVideoClose OnGetFreeRewardVideoClose;
    /// <summary>Raised by the platform with 1 for a banner, 2 for an interstitial, 3 for a video.</summary>
    public static event ED_Void_I onAdsClick;
    public static event ED_Void onInterstitialStop;

    /// <summary>The purchase record the platform keeps for the ad remover.</summary>
    const string ADS_REMOVED_ID = "RemoveAds";
    const string GET_FREE_KEY = "WJUtils_GetFree_";

    #region Lookups and prefabs

    /// <summary>The direct child of that name (or path), null when there is none.</summary>
    public static GameObject FindGameObjectByName(this GameObject parent, string name)
    {
        Transform t = parent.transform.Find(name);
        return t != null ? t.gameObject : null;
    }

    /// <summary>The first descendant of that name, nearest levels first, active or not.</summary>
    public static GameObject FindGameObjectByNameInAllChildren(this GameObject parent, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent.transform);
        while (queue.Count > 0)
        {
            foreach (Transform child in queue.Dequeue())
            {
                if (child.name == name)
                    return child.gameObject;
                queue.Enqueue(child);
            }
        }
        return FindGameObjectByName(parent, name);
    }

    public static T FindComponent<T>(this GameObject parent, string name) where T : Component
    {
        GameObject go = FindGameObjectByNameInAllChildren(parent, name);
        return go != null ? go.GetComponent<T>() : null;
    }

    /// <summary>Clones the Resources prefab at path, keeping its local transform under parent.</summary>
    public static GameObject InstantiatePrefab(string path, GameObject parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("WJUtils.InstantiatePrefab: no prefab at " + path);
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Binds the skinned mesh under skin to the skeleton whose bones are given, bone by bone name.</summary>
    public static SkinnedMeshRenderer Skin2Skeleton(GameObject skin, Transform[] bones)
    {
        SkinnedMeshRenderer renderer = skin.GetComponentInChildren<SkinnedMeshRenderer>();
        Dictionary<string, Transform> byName = new Dictionary<string, Transform>();
        foreach (Transform bone in bones)
            byName[bone.name] = bone;

        Transform[] skinBones = renderer.bones;
        for (int i = 0; i < skinBones.Length; i++)
        {
            Transform bone;
            if (skinBones[i] != null && byName.TryGetValue(skinBones[i].name, out bone))
                skinBones[i] = bone;
        }
        renderer.bones = skinBones;

        Transform root;
        if (renderer.rootBone != null && byName.TryGetValue(renderer.rootBone.name, out root))
            renderer.rootBone = root;
        return renderer;
    }

    /// <summary>Whether the ray from camera through screenPoint hits go's collider, or a child's when includeChildren.</summary>
    public static bool IsScreenPointHitGameObject(Vector3 screenPoint, GameObject go, Camera camera, bool includeChildren)
    {
        Ray ray = camera.ScreenPointToRay(screenPoint);
        foreach (RaycastHit hit in Physics.RaycastAll(ray))
        {
            Transform t = hit.collider.transform;
            if (t == go.transform || (includeChildren && t.IsChildOf(go.transform)))
                return true;
        }
        return false;
    }

    #endregion

    #region Values

    /// <summary>0 to max - 1.</summary>
    public static int RandomInt(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }

    /// <summary>"x,y,z" or "(x,y,z)"; missing parts are 0.</summary>
    public static Vector3 ParseVector3String(this string s)
    {
        string[] parts = s.Trim().Trim('(', ')').Split(',');
        float[] xyz = new float[3];
        for (int i = 0; i < parts.Length && i < 3; i++)
            xyz[i] = float.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
        return new Vector3(xyz[0], xyz[1], xyz[2]);
    }

    /// <summary>"r_g_b" or "r_g_b_a", each 0 to 255; alpha is 255 when left out.</summary>
    public static Color StringToColor(this string s)
    {
        string[] parts = s.Split('_');
        float a = parts.Length > 3 ? int.Parse(parts[3]) : 255f;
        return new Color(int.Parse(parts[0]) / 255f, int.Parse(parts[1]) / 255f, int.Parse(parts[2]) / 255f, a / 255f);
    }

    public static float Pixel2Ngui(float pixel)
    {
        return Screenshot.Pixel2Ngui(pixel);
    }

    public static Vector2 Pixel2Ngui(Vector2 pixel)
    {
        return new Vector2(Pixel2Ngui(pixel.x), Pixel2Ngui(pixel.y));
    }

    public static float Ngui2Pixel(float ngui)
    {
        UIRoot root = WJNGUITools.GetActiveUIRoot();
        return root != null ? ngui / root.pixelSizeAdjustment : ngui;
    }

    /// <summary>Hue in degrees at full saturation and the given brightness.</summary>
    public static Color Hue2RGB(float hue, float value)
    {
        return Color.HSVToRGB(Mathf.Repeat(hue, 360f) / 360f, 1f, value);
    }

    /// <summary>The turn about the up axis, in degrees, from reference to dir.</summary>
    public static float CalcIncludedAngle(Vector3 dir, Vector3 reference)
    {
        return Vector3.SignedAngle(reference, dir, Vector3.up);
    }

    public static string GetSystemYMD()
    {
        return DateTime.Now.ToString("yyyyMMdd");
    }

    public static string GetSystemYMDHMS()
    {
        return DateTime.Now.ToString("yyyyMMddHHmmss");
    }

    public static string GetThisAppVerName()
    {
        return Application.version;
    }

    #endregion

    #region Screenshots

    public static Texture2D CaptureScreen(Camera camera, bool isTransparent = false, int cullingMask = -1)
    {
        return Screenshot.CaptureScreen(camera, isTransparent, cullingMask);
    }

    public static Texture2D CaptureScreenWithWaterMark3D(string texResPath, bool isTransparent = false, int cullingMask = -1)
    {
        return Screenshot.CaptureScreenWithWaterMark3D(texResPath, isTransparent, cullingMask);
    }

    /// <summary>Screenshot.AppendWatermarkTemplate, with its per-frame step run for the caller.</summary>
    public static void AppendWatermarkTemplate(GameObject watermarkTemplate, Screenshot.EventAppendWatermarkOver callback, float waitTime = 0.1f, int cameraDepth = -10)
    {
        if (sWatermarkRunner == null)
            sWatermarkRunner = new GameObject("WJUtilsWatermark").AddComponent<WatermarkRunner>();
        Screenshot.AppendWatermarkTemplate(watermarkTemplate, callback, waitTime, cameraDepth);
    }

    /// <summary>
    /// Lets go of the last capture: whoever holds it keeps it (the photo studio saves it after
    /// this), and the next capture is made in a new texture instead of over it.
    /// </summary>
    public static void ReleaseLastScreenshot()
    {
        Screenshot.s_lastCSTexture = null;
    }

    static WatermarkRunner sWatermarkRunner;

    class WatermarkRunner : MonoBehaviour
    {
        void LateUpdate()
        {
            Screenshot.LateUpdateAppendWatermark();
        }
    }

    #endregion

    #region Billing

    /// <summary>Whether the platform has the product, or the bundle that holds it, as paid.</summary>
    public static bool IsInAppPurchased(string iapId, string getAllIapId = null)
    {
        return Billing.IsPurchased(iapId) || Billing.IsPurchased(getAllIapId);
    }

    public static void SetInAppPurchased(string iapId, bool purchased)
    {
        Billing.SetPurchased(iapId, purchased);
    }

    /// <summary>The callback gets the tag and the product id once the platform reports it paid.</summary>
    public static void InAppPurchase(int tag, string iapId, EventIapCallback callback)
    {
        if (Billing.Purchase(iapId) && callback != null)
            callback(tag, iapId);
    }

    /// <summary>The callback gets "R" when the platform restored purchases.</summary>
    public static void InAppRestore(int tag, EventIapCallback callback)
    {
        bool restored = Billing.Restore().Count > 0;
        if (callback != null)
            callback(tag, restored ? "R" : string.Empty);
    }

    public static bool IsAdsRemoved()
    {
        return Billing.IsPurchased(ADS_REMOVED_ID);
    }

    public static void SetAdsRemoved(bool removed)
    {
        Billing.SetPurchased(ADS_REMOVED_ID, removed);
    }

    #endregion

    #region Ads

    public static bool IsGetFreeRewardVideoReady(bool showTips = true, string location = "")
    {
        return Ads.IsRewardedVideoReady();
    }

    /// <summary>A rewarded close unlocks key; every close raises OnGetFreeRewardVideoClose.</summary>
    public static void PlayGetFreeRewardVideo(string key, bool showTips = false)
    {
        Ads.PlayRewardedVideo(key, (bool rewarded) =>
        {
            if (rewarded)
            {
                PlayerPrefs.SetInt(GET_FREE_KEY + key, 1);
                PlayerPrefs.Save();
            }
            if (OnGetFreeRewardVideoClose != null)
                OnGetFreeRewardVideoClose(key, rewarded ? 1 : 0);
        });
    }

    public static bool IsGetFreeUnlocked(string key)
    {
        return PlayerPrefs.GetInt(GET_FREE_KEY + key, 0) == 1;
    }

    public static void HideAds()
    {
        Ads.HideBanner();
    }

    public static bool IsAdsVisible()
    {
        return Ads.IsBannerVisible();
    }

    public static void ShowMoreGameDialog(string id, string url)
    {
        Ads.ShowMoreGamesDialog(id, url);
    }

    public static void HideMoreGameButton()
    {
        Ads.ShowMoreGames(false);
    }

    #endregion

    #region Other platform services

    public static void UmengEvent(string eventId, params string[] values)
    {
        Analytics.Event(eventId, values);
    }

    public static void CallAction_Void(int action, string arg)
    {
        NativeActions.CallVoid(action, arg);
    }

    public static string CallAction_Retstr(int action, string arg)
    {
        return NativeActions.CallRetstr(action, arg);
    }

    public static void RegisterNotification()
    {
        Notifications.Register();
    }

    public static void PromptForRating(string title, string message, string url, bool firstTime)
    {
        Sharing.PromptForRating(title, message, url, firstTime);
    }

    public static void OpenURL(string url)
    {
        Sharing.OpenURL(url);
    }

    /// <summary>addressAndSubject is "address|subject".</summary>
    public static void SendEMail(string addressAndSubject)
    {
        Sharing.SendEMail(addressAndSubject);
    }

    public static void SharePhoto(string file, string text, string appId)
    {
        Sharing.SharePhoto(file, text, appId);
    }

    #endregion
}
