using UnityEngine;

/// <summary>
/// The game's shared calls: sound effects by SoundTemplate key, particles, purchase checks per store
/// item (StoreTemplate), the banner and its place in the layout, interstitial pacing, the rate
/// prompt and the more-games button.
/// </summary>
public static class Common
{
    public enum AdsPosition
    {
        Top,
        Bottom,
    }

    /// <summary>Seconds of play since the last interstitial; PBase adds the frame time.</summary>
    public static float s_chartBoostINterval = 0f;

    /// <summary>An interstitial on the way home needs this many games played since the last one.</summary>
    const int CHARTBOOST_GAMES = 2;
    /// <summary>An interstitial that checks the interval needs this many seconds since the last one.</summary>
    const float CHARTBOOST_INTERVAL = 60f;

    static int sChartBoostCounter = 0;
    static AdsPosition sLastAdsPosition = AdsPosition.Bottom;

    #region Sound

    /// <summary>Plays the sound with the template's own delay, loop and volume, and its mutex rules.</summary>
    public static int PlaySoundEffect(string key)
    {
        SoundTemplate t = SoundTemplate.Tem(key);
        if (t == null)
        {
            Debug.LogWarning("Common.PlaySoundEffect: no sound " + key);
            return -1;
        }
        return PlaySoundEffect(key, t.Delay, t.IsLoop, t.Volume, true, null);
    }

    /// <summary>
    /// With useMutex, the sound does not start while its MutexSoundID plays, and stops its
    /// MutexAndStopSoundID. One of the ':'-joined names is picked at random. Returns the sound's id.
    /// </summary>
    public static int PlaySoundEffect(string key, float delay, bool isLoop, float volume, bool useMutex, ED_Void onFinish)
    {
        SoundTemplate t = SoundTemplate.Tem(key);
        if (t == null)
        {
            Debug.LogWarning("Common.PlaySoundEffect: no sound " + key);
            return -1;
        }
        if (useMutex)
        {
            if (!string.IsNullOrWhiteSpace(t.MutexSoundID) && IsPlaySoundEffect(t.MutexSoundID.Trim()))
                return -1;
            if (!string.IsNullOrWhiteSpace(t.MutexAndStopSoundID))
                StopSoundEffect(t.MutexAndStopSoundID.Trim());
        }
        string[] names = t.Name.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
        return WJSound2D.PlayEffect(key, names[WJUtils.RandomInt(names.Length)], delay, isLoop, volume, onFinish);
    }

    public static bool IsPlaySoundEffect(string key)
    {
        return WJSound2D.IsEffectPlaying(key);
    }

    public static void StopSoundEffect(string key)
    {
        WJSound2D.StopEffect(key);
    }

    public static void StopSoundEffect(int soundId)
    {
        WJSound2D.StopEffect(soundId);
    }

    public static void PauseEffect(string key)
    {
        WJSound2D.PauseEffect(key, true);
    }

    public static void ResumeEffect(string key)
    {
        WJSound2D.PauseEffect(key, false);
    }

    #endregion

    #region Objects

    /// <summary>
    /// Clones the particle prefab under parent and starts it when play is set. It is destroyed after
    /// lifeTime seconds; a negative lifeTime keeps it.
    /// </summary>
    public static ParticleSystem ShowParticles(string path, GameObject parent, float lifeTime = -1f, bool play = true)
    {
        GameObject go = WJUtils.InstantiatePrefab(path, parent);
        ParticleSystem ps = go.GetComponent<ParticleSystem>();
        if (play)
            ps.Play();
        if (lifeTime >= 0f)
            Object.Destroy(go, lifeTime);
        return ps;
    }

    /// <summary>Clones the Resources prefab under parent as NGUI does; keepName drops the "(Clone)" suffix.</summary>
    public static GameObject InstantiateDump(string path, GameObject parent, bool keepName)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject go = NGUITools.AddChild(parent, prefab);
        if (keepName)
            go.name = prefab.name;
        return go;
    }

    #endregion

    #region Purchases

    /// <summary>The whole game ("GetAll").</summary>
    public static bool IsInAppPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsSpaPurchased()
    {
        return IsStoreItemPurchased("Spa");
    }

    public static bool IsStudioPurchased()
    {
        return IsStoreItemPurchased("Studio");
    }

    public static bool IsRestaurantPurchased()
    {
        return IsStoreItemPurchased("Restaurant");
    }

    public static bool IsActionsPurchased()
    {
        return IsStoreItemPurchased("Actions");
    }

    public static bool IsCostumesPurchased()
    {
        return IsStoreItemPurchased("Costumes");
    }

    public static bool IsNailPurchased()
    {
        return IsStoreItemPurchased("Nail");
    }

    /// <summary>The item's own product or the whole game.</summary>
    static bool IsStoreItemPurchased(string storeKey)
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem(storeKey).IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static string GetProductPriceByIapId(string iapId)
    {
        return Platform.Billing.GetPrice(iapId);
    }

    /// <summary>Unlocking by watching videos belongs to the Chinese edition.</summary>
    public static bool IsEnableVideoGetFree()
    {
        return GameUtils.IsChinese();
    }

    #endregion

    #region Ads

    public static void ShowAds(AdsPosition position)
    {
        sLastAdsPosition = position;
        if (WJUtils.IsAdsRemoved())
            return;
        Platform.Ads.ShowBanner(position == AdsPosition.Top);
    }

    public static void ShowAdsLastPos()
    {
        ShowAds(sLastAdsPosition);
    }

    public static bool IsAdsReallyVisible()
    {
        return !WJUtils.IsAdsRemoved() && WJUtils.IsAdsVisible();
    }

    /// <summary>The banner's size in NGUI units, zero while none shows.</summary>
    public static Vector2 GetAdsRealSize()
    {
        return IsAdsReallyVisible() ? WJUtils.Pixel2Ngui(Platform.Ads.BannerSize()) : Vector2.zero;
    }

    /// <summary>Moves the anchors under "UI Root" at these paths clear of the banner.</summary>
    public static void SetUIAnchorOffsetByAds(string[] uiRootPaths)
    {
        float offset = GetAdsRealSize().y;
        if (sLastAdsPosition == AdsPosition.Top)
            offset = -offset;
        foreach (string path in uiRootPaths)
        {
            GameObject go = GameObject.Find("UI Root/" + path);
            UIAnchor anchor = go != null ? go.GetComponent<UIAnchor>() : null;
            if (anchor == null)
                continue;
            anchor.pixelOffset = new Vector2(anchor.pixelOffset.x, offset);
            anchor.enabled = true;
        }
    }

    /// <summary>
    /// Shows an interstitial unless ads are removed; with checkInterval, only once
    /// CHARTBOOST_INTERVAL seconds have passed since the last one, unless forced.
    /// </summary>
    public static bool ShowChartBoost(bool checkInterval, bool force = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.Default)
    {
        if (WJUtils.IsAdsRemoved())
            return false;
        if (checkInterval && !force && s_chartBoostINterval < CHARTBOOST_INTERVAL)
            return false;
        if (!Platform.Ads.ShowInterstitial(location.ToString()))
            return false;
        s_chartBoostINterval = 0f;
        return true;
    }

    public static void ChartBoostAddCounter()
    {
        sChartBoostCounter++;
    }

    /// <summary>Shows an interstitial once CHARTBOOST_GAMES games were played since the last one.</summary>
    public static bool ChartBoostCheckCounterAndShow(bool checkInterval, bool force, WJUtils.ChartboostLocation location)
    {
        if (sChartBoostCounter < CHARTBOOST_GAMES && !force)
            return false;
        bool shown = ShowChartBoost(checkInterval, force, location);
        if (shown)
            sChartBoostCounter = 0;
        return shown;
    }

    public static void ShowFirstTimeRate()
    {
        WJUtils.PromptForRating("", "If you like this game please rate it to keep free updates coming. Thanks!", "https://play.google.com/store/apps/details?id=com.example.cheercaptain", true);
    }

    public static void ShowMoreGameButton()
    {
        Platform.Ads.ShowMoreGames(true);
    }

    #endregion
}
