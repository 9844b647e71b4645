using UnityEngine;
using DG.Tweening;

/// <summary>
/// The round timer over a slot of the DisplayBar: its sprite fills clockwise over duration
/// seconds, then endCall runs. stopAnimation empties it at once without calling endCall.
/// </summary>
public class RadioSlider : MonoBehaviour
{
    public float duration;
    public event ED_Void endCall;

    protected UISprite mSprite;

    public void doAnimation()
    {
        stopAnimation();
        DOTween.To(() => { return mSprite.fillAmount; }, (float f) => { mSprite.fillAmount = f; }, 1f, duration).SetEase(Ease.Linear).SetId(this).OnComplete(() =>
        {
            if (endCall != null)
                endCall();
        });
    }

    public void stopAnimation()
    {
        if (mSprite == null)
            mSprite = GetComponent<UISprite>();
        DOTween.Kill(this);
        mSprite.fillAmount = 0f;
    }
}
