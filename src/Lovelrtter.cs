/*
 * Turns a drag on this object into the opening of a sequence of letter models held in lrtterList.
 * Start finds the scene controller and subscribes to the touch events. Each drag or release is
 * measured from the touch start, clamped to 400 units and scaled to 0..1, and SetAnimator writes
 * that value into the current item's Animator. A release past halfway, or a ClickLine call,
 * finishes the tween and calls ChangeLrtter, which steps to the next item and animates it into
 * place; a shorter release springs back to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Lovelrtter : MonoBehaviour {

    /// <summary>
    /// Its OnTouchBegin, OnTouchEnd and OnMoving events drive the drag; subscribed once in Start.
    /// </summary>
    protected NGUIEventDelegate     touchEvent;
    public List<GameObject>         lrtterList = new List<GameObject>();
    /// <summary>
    /// Indexes lrtterList; ChangeLrtter only ever raises it, up to 4, so the list needs at least
    /// five entries.
    /// </summary>
    protected int                   curLrtterIndex;

    protected Vector3               TouchStarPoint = Vector3.zero;
    /// <summary>
    /// Lets the sound in SetAnimator fire once per item; ChangeLrtter sets it back to true.
    /// </summary>
    protected bool                  isPlay = true;
    /// <summary>
    /// Blocks a second release while a release tween runs; it is cleared again only when that tween
    /// or the next item's entry animation ends.
    /// </summary>
    protected bool                  canTouch = true;
    protected P009Scenes            curGame;
    
    private bool enabled = true;
    /// <summary>
    /// Also switches the BoxCollider on this GameObject, so one must be present before this is set.
    /// </summary>
    public bool Enabled {
		get { 
			return enabled;
		}
		set {
			enabled = value;
			gameObject.GetComponent<BoxCollider>().enabled = value;
		}
	}
    
    void Start () {
        curGame = GameObject.Find("PBase").GetComponent<P009Scenes>();
        touchEvent =  GetComponent<NGUIEventDelegate>();
        touchEvent.OnTouchBegin += OnTouchLrtterBegin;
        touchEvent.OnTouchEnd += OnTouchLrtterEnd;
        touchEvent.OnMoving += OnMovingLrtter;
    }

    protected void OnTouchLrtterBegin(NGUIEventDelegate sender)
    {
        TouchStarPoint = UICamera.currentTouch.pos;
    }

    /// <summary>
    /// Release of 300 units gives 0.75, above 0.5, so the value tweens up to 400 and the next item
    /// follows; 150 gives 0.375 and tweens back to 0.
    /// </summary>
    protected void OnTouchLrtterEnd(NGUIEventDelegate sender)
    {
        if (!canTouch)
            return;

        Vector3 TouchEndPoint = UICamera.currentTouch.pos;
        float distance = Vector3.Distance(TouchStarPoint, TouchEndPoint);
        distance = Mathf.Clamp(distance, 0, 400);
        // Input stays off for the whole tween, whatever way it goes.
        Enabled = false;
        canTouch = false;
        if (distance / 400 > 0.5f)
        {
            LineTip.ChangeLine();
            DOTween.To(() => distance, va => distance = va, 400, 1f).OnUpdate(() => { SetAnimator(curLrtterIndex, distance / 400); }).OnComplete(()=> { ChangeLrtter(); });
        }
        else {
            DOTween.To(() => distance, va => distance = va, 0, 1f).OnUpdate(()=> { SetAnimator(curLrtterIndex, distance / 400); }).OnComplete(()=> {
                Enabled = true;
                canTouch = true;
            });
        }
    }

    protected void OnMovingLrtter(NGUIEventDelegate sender)
    {
        Vector3 TouchMovePoint = UICamera.currentTouch.pos;
        float distance = Vector3.Distance(TouchStarPoint, TouchMovePoint);
        distance = Mathf.Clamp(distance, 0, 400);
        SetAnimator(curLrtterIndex, distance / 400);
    }

    /// <summary>
    /// Hides the current item, shows the next, and plays that index's entry animation; input comes
    /// back only when the rotation completes and the line tip is shown again.
    /// </summary>
    public void ChangeLrtter()
    {
        isPlay = true;
        if (curLrtterIndex < 4)
        {
            lrtterList[curLrtterIndex].SetActive(false);
            curLrtterIndex++;
            lrtterList[curLrtterIndex].SetActive(true);
        }

        Enabled = false;
        Vector3 endValue = new Vector3();
        Vector3 rotateVec3 = new Vector3();
        var trans = lrtterList[curLrtterIndex].transform;
        if (curLrtterIndex == 1)
        {
            endValue = new Vector3(0, 0, 0.05f);
            rotateVec3 = new Vector3(0, 45, 0);

            trans.DOLocalMove(endValue, 1.2f); 
            trans.DOLocalRotate(rotateVec3, 1.2f).OnComplete(()=>{

                canTouch = true;
                Enabled = true;
                LineTip.ShowLine();
            }); 
        }
        else if (curLrtterIndex == 2) {

            rotateVec3 = new Vector3(0, 180, 0);
            trans.DOLocalRotate(rotateVec3, 1.2f).OnComplete(()=>{
 
                Enabled = true;
                canTouch = true;
                LineTip.ShowLine();
            });
        }
        else if (curLrtterIndex == 3)
        {
            // Moves this whole object back along Z, not just the item.
            base.transform.DOLocalMoveZ(-8.3f, 1.2f);
            endValue = new Vector3(0, 0, -0.1f);
            rotateVec3 = new Vector3(0, 225, 0);

            trans.DOLocalMove(endValue, 1.2f);
            trans.DOLocalRotate(rotateVec3, 1.2f).OnComplete(()=>{

                Enabled = true;
                canTouch = true;
                LineTip.ShowLine();
            }); 
        }

        // The last item re-enables input at once, hides the "Line" object under UI Root and slides
        // the butterfly scroll layer in.
        if (curLrtterIndex == 4)
        {
            Enabled = true;
            GameObject root = GameObject.Find("UI Root");
            WJUtils.FindGameObjectByNameInAllChildren(root, "Line").SetActive(false);
            base.transform.DOLocalMoveZ(-8.6f, 0.8f);
            curGame.butterflyScrollLayer.transform.DOLocalMoveX(-100, 0.8f).SetEase(Ease.OutBack);
        }
    }

    public void SetTexture(Texture2D target)
    {
        // Changes the loaded material asset itself, so every renderer sharing it shows the new
        // texture.
        Material tmpMat = Resources.Load<Material>("Entities/Item/Materials/PR_Lovelrtter_d_01");
        tmpMat.mainTexture = target;
    }

    public void SetAnimator(int listIndex, float parameter)
    {
        // Looks on the item first, then in its children; with no Animator found the call does
        // nothing.
        Animator animaotr = lrtterList[listIndex].GetComponent<Animator>();
        if (animaotr == null)
        {
            animaotr = lrtterList[listIndex].GetComponentInChildren<Animator>();
        }
        if (animaotr != null)
        {
            animaotr.SetFloat("distance", parameter);
            // Above 0.7, e.g. a 300-unit drag (0.75), the sound starts once unless it is already
            // playing.
            if (parameter > 0.7f && isPlay)
            {
                isPlay = false;
                if (!Common.IsPlaySoundEffect("P009:003"))
                {
                    Common.PlaySoundEffect("P009:003");
                }
            }
        }
    }

    /// <summary>
    /// Tweens the parameter straight from 0 to 1, already in 0..1 units, then advances like a
    /// completed drag.
    /// </summary>
    public void ClickLine() {
        Enabled = false;
        float distance = 0;
        DOTween.To(() => distance, va => distance = va, 1, 1f).OnUpdate(() => { SetAnimator(curLrtterIndex, distance); }).OnComplete(()=> { ChangeLrtter(); });
    }

}
