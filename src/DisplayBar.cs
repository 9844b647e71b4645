/*
 * Manages a horizontal bar of slots (BarItem marks named "Item1", "Item2" and so on) into which
 * objects are dropped, dragged to reorder, or removed. Each mark holds at most one node and its
 * type, and slot positions come from ORIGIN plus INTERVAL times the index. OnTouchBegin records
 * the dragged item's type and duration. OnMoving vacates the node's slot and calls isCollided to
 * push other nodes aside. OnTouchEnd places the node in the hovered slot, deletes it, or sends it
 * home. getOrder reports the types of filled slots in mark order.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class DisplayBar : MonoBehaviour
{
	[Tooltip("Total number minus one")]
	public int currentItemNum = 3;
	public int defaultDepth = 2;
	public float currentSliderDuration = 0f;
	public float itemScaleTo = .8f;
	public float itemRunTime = 0.5f;
	public float itemScaleTime = 0.2f;
	public float INTERVAL = 113f;
	public Vector2 ORIGIN = new Vector2 (-398f,-60f);
	public bool runSliderEffect = false;
	public GameObject close;
	private List<BarItem> markList = new List<BarItem>();
	private BarItem currentMark;
	private BarItem collidedMark;
	private bool enable = true;
	/// <summary>
	/// Update compares this with currentItemNum and rebuilds markList whenever the two differ.
	/// </summary>
	private int lastItemNum = 3;
	/// <summary>
	/// Carries the dragged node's type from OnTouchBegin to OnTouchEnd.
	/// </summary>
	private int tempType = -1;
	public delegate void ChangedCallback (int index,bool reset);
	public event  ChangedCallback changeCallBack;

	/// <summary>
	/// NOMARK means no slot is hovered, WITHMARK means slots were already shifted for the hovered
	/// mark, and MARKNOTSAME means the hover moved to a different mark.
	/// </summary>
	public enum CollitionState
	{
		NOMARK = 0,
		WITHMARK = 1,
		MARKNOTSAME = 2
	}

	private CollitionState state;

	public bool Enabled
	{
		get { return enable; }
		set
		{
			enable = value;
			foreach (var mark in markList) 
			{
				if (mark.node) 
				{
					BoxCollider[] bcs = mark.node.GetComponentsInChildren<BoxCollider> ();
					foreach (var bc in bcs) 
					{
						bc.enabled = enable;
					}
				}
			}
		}
	}

	void Start ()
	{
		// InitMark runs with the old count; the resulting mismatch makes the next Update rebuild
		// markList with the purchased count.
		InitMark();
		currentItemNum = (WJUtils.IsInAppPurchased(
			StoreTemplate.Tem("Actions").IapId,
			StoreTemplate.Tem("GetAll").IapId))?7:3; 
	}

	void Update ()
	{
		if (lastItemNum == currentItemNum)
			return;
		else 
		{
			markList.Clear();
			InitMark();
		}
	}

	private void InitMark()
	{
		lastItemNum = currentItemNum;
		// The bound is inclusive, so currentItemNum + 1 marks are looked up.
		for (int i = 0;i <= currentItemNum;i++) 
		{
			string markName = "Item" + (i + 1).ToString();
			BarItem mark = WJUtils.FindComponent<BarItem>(GameObject.Find("UI Root/Screen_Top"),markName);
			mark.index = i;
			mark.markName = markName;
			markList.Add(mark);
			GameUtils.ASSERT (mark.userData != null, mark.index + "userdata null");
		}
	}

	private Vector2 getPosByIndex(int index)
	{
		// For example, index 2 gives (-398 + 226, -60) = (-172, -60).
		Vector2 pos = new Vector2(ORIGIN.x + INTERVAL * index,ORIGIN.y);
		return pos;
	}

	private void runMove(BarItem mark, GameObject node, int index, TweenCallback func = null)
	{
		GameObject obj = (mark == null) ? node : mark.node;
		if (!obj)
			return;
		DOTween.Kill(obj.gameObject);
		obj.transform.DOLocalMove(getPosByIndex(index),itemRunTime).OnComplete(() =>{
			if (func != null)
				func();
		});
	}

	private void runOvalCompareIndex(int index)
	{
		foreach (var mark in markList) {
			// Shifts each occupied slot at or after index one position right, opening a gap for
			// the hovered drop.
			if (mark.index >= index && mark.node)
			{
				runMove(mark,null,mark.index + 1);
			}
		}
	}

	private void runBack(int index = -1)
	{
		// With index -1 every mark returns to its own position; otherwise only occupied marks
		// before index do.
		foreach (var mark in markList) {
			if (index != -1) {
				if (mark.index < index && mark.node)
					runMove(mark,null,mark.index);
			}
			else {
				runMove(mark,null,mark.index);
			}
		}
	}

	/// <summary>
	/// 运行物体到指定位置
	/// </summary>
	/// <param name="node"> The node to move</param>
	/// <param name="index"> The index to go</param>
	/// <param name="run"> Whether have a action of run</param>
	private void runAdjust(GameObject node, int index,bool run,int type)
	{
		if (run) 
		{
			runMove(null,node,index, ()=> {
				addEvent(node,false);
				playSliderAnimation(getMarkByIndex(index));
			});
		} 
		else 
		{
			// Without a run, the node appears in place and addEvent grows it from zero scale
			// before dragging is allowed.
			node.transform.localPosition = getPosByIndex(index);
			addEvent(node,true,() => {
				playSliderAnimation(getMarkByIndex(index));
			});
		}
		// The mark takes the node immediately, before any move tween finishes.
		var mark = getMarkByIndex(index);
		mark.node = node;
		mark.type = type;
		var c = NGUITools.AddChild(node,close);
		c.transform.localPosition = new Vector3(24,38,0);
		// The close button empties this slot, pulls later nodes one step left, slides everything
		// back and destroys the node.
		c.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=>{
			stopSliderAnimation();
			rearrange(getMarkByNode(node).index);
			runBack(-1);
			Destroy(node);
            Common.PlaySoundEffect("Common:003");
			PrefabSingleton<GameUtils>.Instance.invokEvent("showNextButton");
		}));

        if (run) {
            runBack(-1);
        }
	}

	private void addEvent(GameObject node,bool scale,TweenCallback call = null)
	{
		DragObject dragObj = null;
		// Any existing DragObject is destroyed and a fresh one is added with this bar's handlers.
		if (dragObj = node.GetComponent<DragObject> ())
			Destroy (dragObj);
		BoxCollider tempCollider = node.GetComponent<BoxCollider> ();
		if (tempCollider && !tempCollider.enabled)
			node.GetComponent<BoxCollider> ().enabled = true;
		dragObj = node.AddComponent<DragObject> ();
		dragObj.IsSmoothMove = true;
		dragObj.OnTouchBegin += new DragObject.EventTouchBegin (OnTouchBegin);
		dragObj.OnMoving += new DragObject.EventMoving (OnMoving);
		dragObj.OnTouchEnd += new DragObject.EventTouchEnd (OnTouchEnd);
		dragObj.TouchIncreaseZorder = 100;
		dragObj.TouchEffectRotationBy = Vector3.zero;
		dragObj.TouchEffectPositionBy = Vector3.zero;
		if (scale) {
			dragObj.CanDragMove = false;
			node.transform.localScale = Vector3.zero;
		}
		node.transform.DOScale (itemScaleTo, itemScaleTime).OnComplete (()=> {
			dragObj.CanDragMove = true;
			if (call != null)
				call();
		});
	}

	private void changeMarkNode(int index)
	{
		currentMark = null;
		if (index < 0)
			return;
		// Copies node and type one slot right, from the first empty slot down to index, so index
		// is free. With slots 0 to 2 filled and index 1, slot 3 gets slot 2 and slot 2 gets slot
		// 1.
		for (int i = getNullIndex(currentItemNum); i > index; i--) {
			var mark = getMarkByIndex(i);
			var former = getMarkByIndex(i - 1);
			mark.node = former.node;
			mark.type = former.type;
		}
	}

	/// <summary>
	/// Returns the slot right after the last filled one below index + 1. With slots 0 and 1 filled
	/// and index 3, slots 3 and 2 are empty, slot 1 is filled, so the result is 2. With nothing
	/// filled, the loop stops at -1 and the result is 0.
	/// </summary>
	private int getNullIndex(int index)
	{
		if (index == 0)
			return index;
		if (index > 0)
		{
			if (getNodeByIndex (index + 1))
				return index;
			while (!getNodeByIndex (index) && index != -1)
				index--;
			return (index + 1);
		}
		return 0;
	}

	private GameObject getNodeByIndex(int index)
	{
		foreach (var mark in markList) {
			if (mark.index == index)
				return mark.node;
		}
		return null;
	}

	private BarItem getMarkByIndex(int index)
	{
		foreach (var mark in markList) {
			if (mark.index == index)
				return mark;
		}
		return null;
	}

	private BarItem getMarkByNode(GameObject node)
	{
		foreach (var mark in markList) {
			if (mark.node == node)
				return mark;
		}
		return null;
	}

	/// <summary>
	/// Empties slot index, pulls each following occupied slot one step left, and clears the last
	/// one. Only data changes here; runBack moves the nodes. With slots 0 to 3 filled and index 1,
	/// slot 1 gets 2, slot 2 gets 3, and slot 3 is cleared.
	/// </summary>
	private void rearrange(int index)
	{
		BarItem mark = getMarkByIndex(index);
		mark.node = null;
		int i = index + 1;
		while (getNodeByIndex(i)) {
			var temp = getMarkByIndex(i);
			var nextMark = getMarkByIndex(i - 1);
			nextMark.node = temp.node;
			nextMark.type = temp.type;
			i++;
		}
		BarItem lastMark = getMarkByIndex(i - 1);
		lastMark.node = null;
	}

	private void complete(DragObject obj, float delay = 0, bool isRemoveEf = true)
	{
		obj.transform.DOScale (itemScaleTo,itemScaleTime);
		obj.transform.DORotateQuaternion (Quaternion.Euler(Vector3.zero),itemScaleTime);
	}

	private void runToTouchPos(DragObject obj)
	{
		// Takes the touch from screen to world, flattens z, then converts it into the parent's
		// local space.
		Vector3 point = UICamera.mainCamera.ScreenToWorldPoint (UICamera.currentTouch.pos);
		point.z = 0f;
		point = obj.transform.parent.InverseTransformPoint (point);
		obj.SetRealPos (point);
	}

	private void playSliderAnimation(BarItem mark)
	{
		// With the slider effect, the mark's RadioSlider sits over the node and runs for
		// currentSliderDuration; a zero duration only logs a warning. Otherwise, after that
		// duration the sprite name gains an "a" suffix once.
		if (runSliderEffect) 
		{
			stopSliderAnimation ();
			RadioSlider runSly = mark.userData;
			if (!GameUtils.floatEquals (currentSliderDuration, 0f)) 
			{
				runSly.transform.position = mark.node.transform.position;
				runSly.duration = currentSliderDuration;
				mark.value = currentSliderDuration;
				runSly.doAnimation ();
				runSly.endCall += () => {
					currentSliderDuration = 0f;
				};
			} 
			else
				Debug.LogWarning ("time is zero");
		}
		else 
		{
			WJAction action = WJAction.runAction (gameObject, null, currentSliderDuration);
			action.overCall += () => 
			{
				if (mark.node) {
					var spr = mark.node.GetComponent<UISprite> ();
					if (spr && !spr.spriteName.EndsWith ("a")) {
						spr.spriteName += "a";
					}
				}
			};
		}
	}

	public int getCurrentItemNum()
	{
		int num = 0;
		foreach (var mark in markList) {
			if (mark.node)
				num++;
		}
		return num;
	}

	public bool isFull()
	{
		int num = getCurrentItemNum ();
		// The bar is full when the occupied count equals currentItemNum + 1.
		if (num == currentItemNum + 1)
			return true;
		else
			return false;
	}

	public void stopSliderAnimation()
	{
		if (runSliderEffect) 
		{
			RadioSlider runSly;
			foreach (var mark in markList) {
				runSly = mark.userData;
				if (runSly)
					runSly.stopAnimation ();
			}
		}
	}

	public BarItem isCollided()
	{
		// A full bar reports no hit, so a drop there cannot claim a slot.
		if (isFull ())
			return null;
		RaycastHit hit;
		foreach (var mark in markList) {
			if (GameUtils.raycastHit (mark.markName, true, out hit)) {
				stopSliderAnimation ();
				// While disabled, the first empty slot is returned instead of the hovered one.
				if (!Enabled)
					return getMarkByIndex(getNullIndex(currentItemNum));
				BarItem tempMark = hit.collider.gameObject.GetComponent<BarItem> ();
				if (tempMark) {
					// On first entering a mark, its occupants are pushed right; moving to a higher
					// index also sends the previous mark's node back.
					if (state == CollitionState.NOMARK || state == CollitionState.MARKNOTSAME) {
						runOvalCompareIndex (tempMark.index);
						state = CollitionState.WITHMARK;
					}
					if (currentMark && currentMark != tempMark) {
						state = CollitionState.MARKNOTSAME;
						if (tempMark.index > currentMark.index)
							runMove (currentMark, null, currentMark.index);
					}
					currentMark = tempMark;
					return tempMark;
				}
			}
		}

		// Leaving every mark after hovering one resets the state and returns all nodes home.
		if (currentMark && state != CollitionState.NOMARK)
		{
			state = CollitionState.NOMARK;
			setNullMark ();
			runBack ();
		}
		return null;
	}

	public void changeItem(GameObject node,BarItem mark,int type)
	{
		changeMarkNode(mark.index);
		GameUtils.AddChildToAnotherParent (node, gameObject, true, defaultDepth);
		// If the slot after mark.index is empty, the drop lands right after the last filled slot
		// rather than leaving a gap.
		int curIdex = getNullIndex(mark.index);
		runAdjust (node, curIdex, true, type);
	}



	public void changeItemClick(GameObject node, int type)
	{
		GameUtils.AddChildToAnotherParent (node, gameObject, true, defaultDepth);
		// A click always appends to the first empty slot.
		int curIdex = getNullIndex(currentItemNum);
		runAdjust (node, curIdex, false, type);
		Common.ShowParticles ("Particles/P002/P002_Right", node).transform.localPosition = Vector3.zero;
		GameObject sp = WJUtils.InstantiatePrefab ("UI/P001/Bg", node);
		// The type picks which child of the background prefab is shown.
		sp.transform.GetChild (type).gameObject.SetActive (true);
	}

	/// <summary>
	/// clear the date of tempBarMark
	/// </summary>
	public void setNullMark()
	{
		currentMark = null;
	}

	public List<int> getOrder()
	{
		var list = new List<int>();
		foreach (var item in markList) {
			if (item.node)
				list.Add(item.type);
		}
		return list;
	}

	private bool OnTouchBegin( DragObject obj )
	{
		PrefabSingleton<GameUtils>.Instance.invokEvent("disableScroll");
        obj.GetComponent<BoxCollider>().enabled = false;

        var item = getMarkByNode(obj.gameObject);
        currentSliderDuration = item.value;
        tempType = item.type;
        // Tag 100 means the node has not left its own slot yet; OnMoving replaces it with the type
        // once it does.
        obj.Tag = 100;
        collidedMark = null;
        state = CollitionState.NOMARK;
        stopSliderAnimation();
        return false;
    }

	private bool OnMoving( DragObject obj, Vector2 delta )
	{
		runToTouchPos(obj);
		RaycastHit hit;
		var mark = getMarkByNode (obj.gameObject);
		// Once the node leaves its own mark, its slot is vacated and the others close the gap,
		// except nodes before a mark that is still hovered.
		if (mark && !GameUtils.raycastHit (mark.markName, true, out hit, "NGUI", 100f)) {
			rearrange (mark.index);
			bool curBack = false;
			foreach (var item in markList) {
				if (GameUtils.raycastHit (item.markName, true, out hit, "NGUI", 100f)) {
					BarItem tempMark = hit.collider.gameObject.GetComponent<BarItem> ();
					if (tempMark) {
						curBack = true;
						runBack (tempMark.index);
					}
				}
			}
			if (!curBack)
				runBack ();
			obj.Tag = mark.type;
		}
		if (obj.Tag != 100)
			collidedMark = isCollided ();
		return false;
	}

	private bool OnTouchEnd( DragObject obj )
	{
		// The collider and scrolling come back after itemRunTime, the same duration as a slot
		// move.
		Schedule.scheduleOnce (this.gameObject, delegate(float obj2) {
			if (obj) {
				var bc = obj.GetComponent<BoxCollider>();
				if (bc)
					bc.enabled = true;
			}
			PrefabSingleton<GameUtils>.Instance.invokEvent("enableScroll");
		}, itemRunTime);
		GameUtils.IncreaseZOrder (obj.gameObject, 100, false);
		setNullMark();
		// A node that left its slot is placed into the hovered mark, or deleted when none is
		// hovered; one that never left just returns home.
		if (obj.Tag != 100) {
			if (collidedMark) {
				changeItem (obj.gameObject, collidedMark, tempType);
				complete (obj, 0f);
				if (changeCallBack != null)
					changeCallBack (tempType, true);
                Common.PlaySoundEffect("Common:012");
            } else {
				DeleteItem (obj.gameObject);
			}
		} else {
			var mark = getMarkByNode (obj.gameObject);
			if (mark) {
				runMove (mark, null, mark.index);
				complete (obj, 0f);
			}
		}
		return true;
	}

	public void DeleteItem(GameObject obj)
	{
        Common.PlaySoundEffect("Common:003");
        DOTween.Kill (obj, false);
		Destroy (obj);
		currentSliderDuration = 0f;
		stopSliderAnimation ();
		PrefabSingleton<GameUtils>.Instance.invokEvent("showNextButton");
	}
}
