/*
 * Controls scene changes through an additively loaded loading scene. GotoScene records the target
 * and loads that scene. The loaded LoadingScene survives scene loads, fades in, plays the loading
 * move, may show an ad, passes through a blank scene that frees memory, then loads the target. It
 * fades out and destroys itself. IsLoading blocks a new transition until that fade-out completes.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour 
{
    private static string sNextScene = string.Empty;
    /// <summary>
    /// Holds the scene left most recently; ShouldDisplayVideoAds uses it.
    /// </summary>
    private static string sCurScene = "FirstScene";
    public enum FadeType
    {
        Camera_Fade,
        Fade_01,
    }
    
    public FadeType LoadingFadeType = FadeType.Fade_01;
    
    protected LoadingFade mLoadingFade = null;
    public static bool IsLoading = false;
    
    public static float FadeDuration = 0f;
    protected LoadingMove loadingMove = null;

    private void Awake()
    {
        // The inspector value is read in Awake; Camera_Fade attaches the fade to a child named
        // Camera, any other value attaches it to this object.
        if(LoadingFadeType == FadeType.Camera_Fade)
        {
            mLoadingFade = LoadingCameraFade.Create(gameObject);
        }
        else
        {
            mLoadingFade = LoadingFade01.Create(gameObject);
        }

        loadingMove = WJUtils.FindComponent<LoadingMove> (gameObject, "LoadingPanel");
        
    }
    
    public static void GotoScene(string toSceneKey, string loadingSceneName  = "LoadingScene", float fade_time = 0.3f)
    {
        // Ignores requests while a transition runs, so a double tap cannot start two loads.
        if(IsLoading)
        {
            return;
        }
                
        GameObject lbl = GameObject.Find("_LBLibraryUnity_");        
        if(lbl != null)
        {
            // Detaches the library object from its parent.
            lbl.transform.parent = null;
        }
        
        FadeDuration = fade_time;
        
        sNextScene = toSceneKey;
        IsLoading = true;
       
        // Additive, so the current scene keeps showing while the loading scene fades in.
        Application.LoadLevelAdditive(loadingSceneName);
    }
    
    private void Start()
    {
        // The loading scene must survive the two scene loads that follow.
        GameObject.DontDestroyOnLoad(gameObject);
        mLoadingFade.FadeIn(FadeDuration, delegate(){

            Move();
        });
    }
    protected void Move(){
        Debug.Log("Move");
        loadingMove.StartMove(delegate (){
            StartCoroutine(LoadNextScene());
        });
    }
    
    private IEnumerator LoadNextScene()
    {
        bool isShowChartBoost = false;
        // On the first play click, the flag is cleared and the ad check is skipped completely.
        if (Singleton<GameProgressData>.Instance.IsFirstClickPlay ())
        {
            Singleton<GameProgressData>.Instance.DisenableFirstClickPlay ();
        } else if (ShouldDisplayVideoAds ()) {
            isShowChartBoost = Common.ChartBoostCheckCounterAndShow(false,false,WJUtils.ChartboostLocation.Default);
            Debug.Log("PPFF  Ads");
        }

        // Loading the blank scene first unloads the old scene, so LoadingBlankScene can free its
        // assets before the target loads.
        yield return Application.LoadLevelAsync("LoadingBlankScene");
        
        yield return new WaitForSeconds(0.5f);
        
        yield return Application.LoadLevelAsync(sNextScene);

        // Zero duration makes the camera fade-out immediate; LoadingFade01 uses its fixed
        // one-second timer.
        mLoadingFade.FadeOut(0f, delegate(){
            
            IsLoading = false;
            DestroyImmediate(gameObject, true);
            sCurScene = sNextScene;
        });
    }

    protected bool ShouldDisplayVideoAds ()
    {
        // Calling this at state 3 shows the first-time rate prompt and moves to state 4, so the
        // prompt appears once and no ad follows it.
        if (GameProgressData.AppraiseStart == 3)
        {
            Common.ShowFirstTimeRate ();
            GameProgressData.AppraiseStart = 4;
            return false;
        }

        if ((GameProgressData.AppraiseStart == -1 || GameProgressData.AppraiseStart == 2) && !Singleton<GameProgressData>.Instance.IsFirstRunMainScene ())
        {
            return false;
        }

        if (sCurScene == "FirstScene" || sCurScene == "P021")
        {
            return false;
        }

        // An ad is shown only on the way to Main, not coming from P025, and only once the first
        // run of the main scene is over.
        if (sNextScene == "Main" && sCurScene != "P025" && !Singleton<GameProgressData>.Instance.IsFirstRunMainScene ())
        {
            return true;
        }

        return false;
    }

}
