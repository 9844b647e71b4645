/*
 * Drives the loading transition with the "open" and "close" animations on a child named Loading. A
 * one-second scale tween to 1 serves only as the completion timer for the callback.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingFade01 : LoadingFade
{
    protected GameObject mLoadingPage = null;
    
    void Awake()
    {
        mLoadingPage = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading");
    }
    
    public static LoadingFade01 Create(GameObject loadingRoot)
    {
        return loadingRoot.AddComponent<LoadingFade01>();
    }
    
    public override void FadeIn(float duration, ED_Void callback)
    {
        mLoadingPage.transform.DOKill();
        // Timing is fixed at one second, whatever duration is passed.
        mLoadingPage.transform.DOScale(1f, 1f).OnComplete(delegate(){
        
            if(callback != null)
            {
                callback();
            }
        });
        mLoadingPage.GetComponent<Animation>().Play("open");
    }
    
    public override void FadeOut(float duration, ED_Void callback)
    {
        mLoadingPage.transform.DOKill();
        mLoadingPage.transform.DOScale(1f, 1f).OnComplete(delegate(){
        
            if(callback != null)
            {
                callback();
            }
        });
        // The close animation runs alongside the same one-second timer.
        mLoadingPage.GetComponent<Animation>().Play("close");
    }
}
