/*
 * Runs a popup where the player watches reward videos until a stored count reaches the template's
 * required number, then claims a free unlock for one lock key. Popup builds the panel and loads
 * its template from the lock key. Start wires the buttons, refreshes the view once a second and
 * listens for the video-closed event. Each qualifying video close raises the shared count by one.
 * Claiming subtracts the required amount from that count and stores the per-key unlock flag that
 * IsUnlock and SceneLockPanel read.
 */
using UnityEngine;
using DG.Tweening;

public class GetFreePanel : PopupBoxBase
{
    /// <summary>
    /// Static, so subscribers stay attached across panel instances; it fires after every successful
    /// claim, whichever lock key was claimed.
    /// </summary>
    public static event ED_Void OnGetFreeCallback;
    public VideoGetFreeTemplate Template = null;
    
    protected UIButton mCloseBtn = null;
    protected GameObject mConnectSpr = null;
    protected UIButton mGetBtn = null;
    protected UIButton mWatch = null;

    protected UILabel mScheduleLab = null;
    protected UISprite mScheduleSpr = null;

    /// <summary>
    /// Video requests and the close check use this fixed key rather than the lock key, so every
    /// panel shares one video channel.
    /// </summary>
    private const string _get_free_key = "_getfreepanel_";

    public static void Popup(string lockKey)
    {
        GetFreePanel p = WJUtils.InstantiatePrefab("UI/GetFree/Prefabs/GetFreePanel", GameObject.Find("UI Root")).AddComponent<GetFreePanel>();
        p.Template = VideoGetFreeTemplate.Tem(new object[]{lockKey});
        
        p.Show(0f, null, PopupBoxBase.PopupMode.ScaleOutback);
    }

    void Start()
    {
        mCloseBtn = WJUtils.FindComponent<UIButton>(gameObject, "Close");
        mCloseBtn.onClick.Add(new EventDelegate(this, "OnClickClose"));
        mConnectSpr = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "connecting");
        mGetBtn = WJUtils.FindComponent<UIButton>(gameObject, "get");
        mGetBtn.onClick.Add(new EventDelegate(this, "OnClickGet"));
        mWatch = WJUtils.FindComponent<UIButton>(gameObject, "watch");
        mWatch.onClick.Add(new EventDelegate(this, "OnClickWatch"));
        mScheduleLab = WJUtils.FindComponent<UILabel>(gameObject, "Times");
        mScheduleSpr = WJUtils.FindComponent<UISprite>(gameObject, "schedule");
        
        OnRefreshUI();
        // Re-polling each second lets the buttons switch between connecting, watch and get states
        // as video availability changes.
        InvokeRepeating("OnRefreshUI", 1f, 1f);
        
        // Unsubscribed in OnDestroy so a destroyed panel is not called back by later video closes.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
    }

    void OnDestroy()
    {
        // Keeps the popup counter balanced only for panels that were actually shown.
        if(mIsShowed)
        {
            PopupBoxBase.PopupCount--;
        }
        
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
    }

    private void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Singleton<GameProgressData>.Instance.AddBuyOneGetFreeScore();
        
        // The score is added on every close, but the progress count grows only when the key
        // matches this panel's constant and WJUtils reports it unlocked.
        if(_get_free_key == getFreeLockKey && WJUtils.IsGetFreeUnlocked(getFreeLockKey))
        {
            AddVideoTimes();
        }
        
        OnRefreshUI();
        CancelInvoke("OnRefreshUI");
        // Polling was cancelled when the video started, so it is restarted here.
        InvokeRepeating("OnRefreshUI", 1f, 1f);
    }

    private void OnRefreshUI()
    {
        int times = GetVideoTimes();
        int maxTimes = Template.GetfreeTimes;
        
        // Computed before clamping, so 5 views of 3 gives a fill target of about 1.67 while the
        // label reads 3/3.
        float v = (float)times / (float)maxTimes;
        
        // Killing by the sprite id stops the previous fill tween, so refreshes each second do not
        // stack tweens.
        DOTween.Kill(mScheduleSpr);
        DG.Tweening.DOTween.To(()=>{return mScheduleSpr.fillAmount;}, (float f)=>{mScheduleSpr.fillAmount = f;}, v, 0.3f).SetId(mScheduleSpr).SetEase(Ease.Linear);
        
        times = Mathf.Min(times, maxTimes);
        
        mScheduleLab.text = times.ToString() + "/" + maxTimes.ToString();
        
        // Priority order: enough views shows only Get, a ready video shows only Watch, otherwise
        // only the connecting indicator.
        if(times >= maxTimes)
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mWatch.gameObject, false);
            
            SetActive(mGetBtn.gameObject, true);
        }   
        else if(WJUtils.IsGetFreeRewardVideoReady(false))
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            
            SetActive(mWatch.gameObject, true);
        }
        else
        {
            SetActive(mWatch.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            
            SetActive(mConnectSpr.gameObject, true);
        }       
    }
    
    private void SetActive(GameObject go, bool enable)
    {
        // Toggles only on a real change of state, so the per-second refresh leaves objects that
        // are already correct untouched.
        if(go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }
    
    private void OnClickClose()
    {
        Hide();
    }
    
    private void OnClickWatch()
    {
        CancelInvoke("OnRefreshUI");
        
        WJUtils.PlayGetFreeRewardVideo(_get_free_key);      
    }
    
    private void OnClickGet()
    {
        GetUnlock();
        
        CancelInvoke("OnRefreshUI");
        
        OnClickClose();
        
        Common.PlaySoundEffect("Common:007");
        Common.PlaySoundEffect("P024:001");
        Common.ShowParticles("Particles/P024/p024_Down", GameObject.Find("UI Root"),5f,false);
        
        if(OnGetFreeCallback != null)
        {
            OnGetFreeCallback();
        }
    }
    
    private int GetVideoTimes()
    {
        // One count shared by all lock keys, so extra views carry over to the next unlock.
        return PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES", 0);
    }
    
    private void AddVideoTimes()
    {
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", GetVideoTimes() + 1);
        PlayerPrefs.Save();
    }
    
    private void GetUnlock()
    {
        // Spends only the required views, floored at zero: with 5 stored and 3 required, 2 remain
        // for later.
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", Mathf.Max(0, GetVideoTimes() - Template.GetfreeTimes));
        Debug.Log("<color=red>##### GetFreePanel.GetUnlock  </color>" +Template.key);
        PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
        PlayerPrefs.Save();
    }
    
    public static bool IsUnlock(string key)
    {
        // Returns false whenever video get-free is disabled, even if the flag was stored earlier.
        if (Common.IsEnableVideoGetFree ())
        {
            return PlayerPrefs.GetInt ("VIDEO_" + key + "_GetFree", 0) == 1;
        }
        else
        {
            return false;
        }
    }

    public static bool IsMaleUnlock (string key)
    {
        // Reads the same flag as IsUnlock but ignores whether video get-free is enabled.
        return PlayerPrefs.GetInt ("VIDEO_" + key + "_GetFree", 0) == 1;
    }
}
