/*
 * Fades the loading camera's image with a material whose colour tweens from transparent white to
 * opaque white. Once a fade-in completes, frames are copied without the material.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingCameraFade : LoadingFade
{
    protected Material mMat = null;
    protected bool mLoading = false;
    
    private void Awake()
    {   
        mMat = new Material(Shader.Find("LBShader/Color"));
        // Starts fully transparent.
        mMat.color = new Color(1f, 1f, 1f, 0f);
    }
    
    private void OnRenderImage( RenderTexture source, RenderTexture destination )
    {
        if (mLoading)
        {
            Graphics.Blit(source,destination);
        }
        else
        {
            Graphics.Blit(source, destination, mMat);
        }
    }
    
    public static LoadingCameraFade Create(GameObject loadingRoot)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(loadingRoot, "Camera").AddComponent<LoadingCameraFade>();
    }
    
    public override void FadeIn(float duration, ED_Void callback)
    {
        mMat.DOKill();
        // Fade-in takes twice the given duration; the loading flag is set only on completion,
        // switching OnRenderImage to a plain copy.
        mMat.DOColor(Color.white, duration*2).OnComplete(delegate(){
            
            mLoading = true;
            if(callback != null)
            {
                callback();
            }
        });
    }
    
    public override void FadeOut(float duration, ED_Void callback)
    {
        // Cleared immediately, so the material applies again while the fade-out runs.
        mLoading = false;
        
        mMat.DOKill();
        mMat.DOColor(new Color(1f, 1f, 1f, 0f), duration).OnComplete(delegate(){
        
            if(callback != null)
            {
                callback();
            }
        });
    }
}
