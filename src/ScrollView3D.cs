/*
 * Drives a 3D list of ScrollItem3D children that can be dragged, bounced at its ends and snapped
 * so that an item sits on a middle line. Awake numbers the children and then does one of two
 * things: it adds a UIGrid to lay them out and defers building the markers to the first Update, or
 * it builds the markers at once. Four marker objects carry the bounds. moveStart and moveEnd ride
 * with the list just past its first and last item, while originStart and originEnd sit under the
 * parent and hold the positions the list springs back to. Callers feed touch points and drag
 * deltas through CalcHitPosByScreenRayToGround, DealSide and RunSpring, or jump with MoveTo, and
 * canScroll is cleared while a bounce or tween runs. Every frame CheckCenter reports the item
 * under midLine through currentEvent.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 惯性滑动的实现
/// </summary>
public class ScrollView3D : MonoBehaviour {

    //通知外面的代理
    public ED_Void_I clickEvent = null;

    /// <summary>
    /// Called by CheckCenter with the new index each time the item under midLine changes.
    /// </summary>
    public ED_Void_I currentEvent = null;

    public ED_Void touchEvent = null;

	public bool vertical = true;		//纵向滚动
	public bool horizontal = true;		//横向滚动
	public bool autoGrid = true;		//自动布局
    public GameObject start;            //开始边界
    public GameObject end;              //结束边界
	public GameObject midLine;			//中间线
	public float midRadiu = 1f;			//中间线检测半径
	public float strength = 0.5f;		//弹簧力度
    public float backStrength = 5f;     //多余拖动力度
    /// <summary>
    /// Padding placed before the first item and after the last when the edge markers are
    /// positioned; ResetSider may add to x.
    /// </summary>
    public Vector2 moveOffset = Vector3.zero;
	public Vector2 cell = Vector2.zero;	//格子单元格子式

    [HideInInspector]
    public bool canScroll = true;

	[HideInInspector]
	public int currentIndex = -1;

	[HideInInspector]
	public ScrollItem3D[] objs;

	/// <summary>
	/// Plane with a z-axis normal through the view's position at Awake; touch rays are projected
	/// onto it.
	/// </summary>
	Plane dragPlane;

    private GameObject moveStart;
    private GameObject moveEnd;
    private GameObject originStart;
    private GameObject originEnd;
    /// <summary>
    /// Set once the deferred InitSider call has run for the auto-grid case.
    /// </summary>
    private bool exe = false;

    private static SpringPosition.OnFinished np;

    private void Awake()
    {
		dragPlane = new Plane (Vector3.back, transform.position);
		objs = GetComponentsInChildren<ScrollItem3D> ();
		for (int i = 0;i < objs.Length;i++) {
			objs [i].index = i;
            objs[i].scrollView = this;
		}
		if (autoGrid) {
			UIGrid grid = gameObject.AddComponent<UIGrid> ();
			grid.cellWidth = cell.x;
			grid.cellHeight = cell.y;

			// When both vertical and horizontal are set, the second assignment wins and the grid
			// is horizontal.
			if (vertical)
				grid.arrangement = UIGrid.Arrangement.Vertical;
			if (horizontal)
				grid.arrangement = UIGrid.Arrangement.Horizontal;
			
		}
        else {
            InitSider();
        }
	}

    private void Update()
    {
        // With a grid, the markers are built a frame after Awake rather than in it, so item
        // positions are read after the UIGrid was added.
        if (autoGrid && !exe)
        {
            exe = true;
            InitSider();
        }
        CheckCenter();
    }

    private void InitSider()
    {
        // Move markers are children and travel with the list; origin markers are children of the
        // parent and stay where they are while the list moves, so a parent is required.
        moveStart = NGUITools.AddChild(gameObject);
        moveEnd = NGUITools.AddChild(gameObject);

        originStart = NGUITools.AddChild(gameObject.transform.parent.gameObject);
        originEnd = NGUITools.AddChild(gameObject.transform.parent.gameObject);

        moveStart.name = "moveStart";
        moveEnd.name = "moveEnd";

        originStart.name = "originStart";
        originEnd.name = "originEnd";

        ResetSider();
    }

    public void ResetSider()
    {
        // Aspect ratio rounded to two decimals, e.g. 1920x1080 gives 1.7777, then 178, then 1.78,
        // which is nearer 1.8 and gets no change; 1024x768 gives 1.33, nearer 1.3, so x padding
        // grows by 0.3, and that addition repeats on every call.
        float rate = (float)Screen.width / (float)Screen.height;
        int temp = (int)Mathf.Round(rate * 100);
        rate = ((float)temp) / 100f;

        
        if (Mathf.Abs(rate - 1.8f) >= Mathf.Abs(rate - 1.3f))
        {
            Debug.Log("1#: " + moveOffset.x);
            moveOffset.x += 0.3f;
            Debug.Log("IPad: " + moveOffset.x);
        }
        

        // Only x is kept, so these markers track horizontal extent; the spring targets below keep
        // the view's own y and z.
        moveStart.transform.position = new Vector3(transform.TransformPoint(objs[0].transform.localPosition - (Vector3)moveOffset).x, 0, 0);
        moveEnd.transform.position = new Vector3(transform.TransformPoint(objs[objs.Length - 1].transform.localPosition + (Vector3)moveOffset).x, 0, 0);
        
        // Origin x is the bound's world x minus the padded item's local offset, i.e. the view x at
        // which that padded item would line up with start or end.
        originStart.transform.position = new Vector3((start.transform.position - (objs[0].transform.localPosition - (Vector3)moveOffset)).x, transform.position.y, transform.position.z);
        originEnd.transform.position = new Vector3((end.transform.position - (objs[objs.Length - 1].transform.localPosition + (Vector3)moveOffset)).x, transform.position.y, transform.position.z);

        // A vertical-only view is checked and settled on y, so its markers take y instead, and its
        // spring targets keep the view's own x and z.
        if (!horizontal)
        {
            moveStart.transform.position = new Vector3(0, transform.TransformPoint(objs[0].transform.localPosition - (Vector3)moveOffset).y, 0);
            moveEnd.transform.position = new Vector3(0, transform.TransformPoint(objs[objs.Length - 1].transform.localPosition + (Vector3)moveOffset).y, 0);
            originStart.transform.position = new Vector3(transform.position.x, (start.transform.position - (objs[0].transform.localPosition - (Vector3)moveOffset)).y, transform.position.z);
            originEnd.transform.position = new Vector3(transform.position.x, (end.transform.position - (objs[objs.Length - 1].transform.localPosition + (Vector3)moveOffset)).y, transform.position.z);
        }
    }

    /// <summary>
    /// Moves originStart 0.1 lower and originEnd 0.1 higher on x only, keeping the view's y and z
    /// and leaving the vertical layout untouched.
    /// </summary>
    public void ResetOriginsWithMargin()
    {
        originStart.transform.position = new Vector3((start.transform.position - (objs[0].transform.localPosition - (Vector3)moveOffset)).x - 0.1f, transform.position.y, transform.position.z);
        originEnd.transform.position = new Vector3((end.transform.position - (objs[objs.Length - 1].transform.localPosition + (Vector3)moveOffset)).x + 0.1f, transform.position.y, transform.position.z);
    }

    //计算触点往下点击的点、
    public Vector3 CalcHitPosByScreenRayToGround()
	{
		float distance;
		// Disabled axes of the hit point are zeroed so deltas built from two hits only move along
		// enabled axes.
		Ray ray = Camera.main.ScreenPointToRay(UICamera.currentTouch.pos);
		dragPlane.Raycast( ray, out distance );	
		
		Vector3 v3 =  ray.GetPoint( distance );

        if (!horizontal)
            v3.x = 0f;

        if (!vertical)
            v3.y = 0f;

        return v3;
	}

    /// <summary>
    /// Damps a drag delta in place: horizontally it is divided by backStrength while either end is
    /// past its bound and halved otherwise, e.g. a step of 1 becomes 0.2 with backStrength 5, or
    /// 0.5 inside; past a vertical bound it is divided by backStrength again. The whole vector is
    /// divided, not only one axis, so with both axes on the divisions stack.
    /// </summary>
    public void DealSide(ref Vector3 temp)
    {
        if (horizontal)
        {
            if (moveStart.transform.position.x > start.transform.position.x || moveEnd.transform.position.x < end.transform.position.x)
            {
                temp /= backStrength;
            }
            else {
                temp /= 2f;
            }
        }

        if (vertical)
        {
            if (moveStart.transform.position.y > start.transform.position.y || moveEnd.transform.position.y < end.transform.position.y)
            {
                temp /= backStrength;
            }
        }
    }
	
	/// <summary>
	/// Disables this object's SpringPosition if one exists, halting its current motion; otherwise
	/// does nothing.
	/// </summary>
	public void DisableSpring()
    {
        SpringPosition s = GetComponent<SpringPosition>();
        if (s != null)
            s.enabled = false;
    }

    //依据情况运行弹簧效果
	public void RunSpring(Vector3 temp,bool care)
	{
		if (horizontal) {     
            HorizontalSpring(temp, care);
		} else if (vertical) {
            VerticalSpring(temp, care);
		}
	}
    //检测边界情况
    void VerticalSpring(Vector3 temp, bool care)
    {
        bool boundary = false;
        if (moveStart.transform.position.y < start.transform.position.y)
        {            
            SpringPosition.Begin(gameObject, originStart.transform.localPosition, strength);
            boundary = true;
        }            
        else if (moveEnd.transform.position.y > end.transform.position.y)
        {
            SpringPosition.Begin(gameObject, originEnd.transform.localPosition, strength);
            boundary = true;
        }

        if (boundary || !care)
            return;

        Vector3 v = gameObject.transform.position + temp * 0.8f;
        v.y = Mathf.Clamp(v.y, originStart.transform.localPosition.y, originEnd.transform.localPosition.y);
        SpringPosition.Begin(gameObject, v, strength);
    }

    /// <summary>
    /// Past either x bound, bounces to the matching origin at triple strength and keeps canScroll
    /// false until that spring finishes. Otherwise, if care is set and temp is non-zero, glides by
    /// the full temp, e.g. position.x 2 with temp.x 1.5 targets 3.5, clamped between the origins.
    /// </summary>
    void HorizontalSpring(Vector3 temp, bool care)
    {
        bool boundary = false;
        if (moveStart.transform.position.x > start.transform.position.x)
        {
            canScroll = false;
            SpringPosition s = SpringPosition.Begin(gameObject, originStart.transform.localPosition, strength * 3);
            s.onFinished += delegate () { canScroll = true; };
            boundary = true;
            
        }
        else if (moveEnd.transform.position.x < end.transform.position.x)
        {
            canScroll = false;
            SpringPosition s = SpringPosition.Begin(gameObject, originEnd.transform.localPosition, strength * 3);
            s.onFinished += delegate() { canScroll = true; };
            boundary = true;
        }

        if (boundary || !care || temp == Vector3.zero)
            return;

        Vector3 v = gameObject.transform.position + temp * 1f;
        // Here originEnd.x is the lower clamp limit and originStart.x the upper, the reverse of
        // the order in VerticalSpring.
        v.x = Mathf.Clamp(v.x, originEnd.transform.localPosition.x, originStart.transform.localPosition.x);
        SpringPosition s2 = SpringPosition.Begin(gameObject, v, strength);
        s2.onFinished  += delegate () { };
    }

    //移动到指定剧中
    public void MoveTo(int index,float time,Vector3 offset,ED_Void call = null)
    {
        // Offset that moves the item onto midLine; adding it plus offset to the view position
        // centres the item, and index must be within objs. time <= 0 jumps at once, otherwise
        // DOTween moves the view with canScroll false until done; with both axes enabled two
        // tweens run and call fires once for each.
        Vector3 pos = midLine.transform.position - objs[index].transform.position;

        if (horizontal)
        {
            if (time <= 0)
            {
                transform.position = new Vector3(transform.position.x + pos.x + offset.x, transform.position.y, transform.position.z);
            }
            else {
                canScroll = false;
                transform.DOMoveX(transform.position.x + pos.x + offset.x, time).OnComplete(delegate ()
                {
                    canScroll = true;

                    if (call != null)
                        call();
                });
            }            
        }
        if (vertical)
        {
            if (time <= 0)
                this.transform.position = new Vector3(transform.position.x , transform.position.y + pos.y + offset.y, transform.position.z);
            else {
                canScroll = false;
                transform.DOMoveY(transform.position.y + pos.y + offset.y, time).OnComplete(delegate ()
                {
                    canScroll = true;


                    if (call != null)
                        call();
                });

            }
        }
            
    }

    //检测中间线处于哪个Item3D
    void CheckCenter()
	{
		// The current item stays while it still overlaps; otherwise the first other overlapping
		// item is taken, so the event fires once per change.
		Collider[] cols = Physics.OverlapSphere (midLine.transform.position, midRadiu);
		for (int i = 0; i != cols.Length; i ++) {
			ScrollItem3D cur = cols [i].GetComponent<ScrollItem3D> ();
			if (cur && cur.index == currentIndex)
				return;
		}
		// Colliders without a ScrollItem3D are passed over, so only list items can become current.
		for (int i = 0; i != cols.Length; i ++) {
			ScrollItem3D item = cols [i].GetComponent<ScrollItem3D> ();
			if (item && item.index != currentIndex)
            {
                currentIndex = item.index;

                if (currentEvent != null)
                    currentEvent(currentIndex);

				break;
			}
		}
	}

    //获得Item的位置
    public Vector3 GetItemPosition(int index)
    {
        Vector3 v = Vector3.zero;
        // Out-of-range indices and destroyed items both give Vector3.zero; for item 7 the y of the
        // result is forced to 0.4.
        if (index >= 0 && index < objs.Length && objs[index])
        {
            v = transform.TransformPoint(objs[index].transform.localPosition);
            if (index == 7)
                v.y = 0.4f;
            return v;
        }

        return Vector3.zero;
    }
	
}
