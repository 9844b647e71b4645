/*
 * Slides the loading character and text into place and then fades the title in. Awake looks up the
 * child objects and swaps to the Chinese text object when the language is Chinese. StartMove runs
 * the tweens and calls back once the text arrives.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingMove : MonoBehaviour
{
    protected Vector3 APoint = Vector3.zero;
    protected Vector3 BPoint = Vector3.zero;
    protected GameObject load_charater = null;
    protected GameObject load_text = null;
    protected GameObject load_Title = null;
    static TweenCallback ld;
    protected void Awake(){
        APoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "A").transform.position;
        // A and B are the world positions of marker children.
        BPoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "B").transform.position;

        load_charater = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading_chara");
        load_text = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading_Txt");
        load_Title = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading_Title");
        string language = TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower();
        if (language== "chinese") {
            WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading_Text_Ch").SetActive(true);
            WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Loading_Text_Eng").SetActive(false);
        } 

    }
    public void StartMove(ED_Void callBack){
        // The character tween runs for the same second as the text tween.
        load_charater.transform.DOLocalMove(Vector3.zero,1).SetEase(Ease.OutQuint).OnComplete(delegate {
        });
        // The callback is tied to the text tween, so it fires after the one-second move.
        load_text.transform.DOLocalMove(Vector3.zero,1).SetEase(Ease.OutQuint).OnComplete(delegate {
            if(callBack != null){
                callBack();
            }

            Debug.Log("MoveEnd");
        });
        UIWidget widget = load_Title.GetComponent<UIWidget>();
        // Waits half a second, then tweens the title alpha to 1 over another half second; this is
        // separate from the callback timing.
        Schedule.scheduleOnce(gameObject,delegate (float obj) {
            DOTween.To(()=>widget.alpha,(float al)=>{
                widget.alpha = al;
            },1,0.5f);
        },0.5f);



    }
    
}
