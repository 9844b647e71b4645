/*
 * Per-sticker component that relays its DragObject touches and two-finger gestures as events
 * carrying the item itself. A GestureProcessor created in Awake is polled from SuperUpdate. While
 * a two-finger gesture runs, the DragObject is disabled so dragging and pinching do not act at
 * once. hitPos keeps the texture coordinate of the paper under the sticker and is refreshed at
 * each touch end.
 */
using UnityEngine;


//每一个Item身上独有的script（dragObject和texture往往绑定在一起 所以写在这边方便点击）
public class TextureItem : DirtyObject
{

    public UISprite sprite;//ico

    public delegate void EventNormal(TextureItem item);//事件
    public delegate void EventMove(TextureItem item, Vector3 pos);//事件
    public delegate void EventFloat(TextureItem item, float pos);//事件
    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventMove OnMoveEnd;
    public event EventNormal OnDoubleBegin;
    public event EventFloat OnDoubleMoving;
    public event EventNormal OnDoubleEnd;


    protected DragObject dj;

    private GestureProcessor mGestureProcessor;

    [HideInInspector]
    public bool isGem = false;
    [HideInInspector]
    public Vector2 hitPos = new Vector2();//应付drawline的 拖动线条需要知道起点 但是起点不是贴纸图标的地方 而是贴纸上吸点的地方（初始化按创建那一刻的贴纸上的点）

    public void Awake()
    {
        sprite = GetComponent<UISprite>();

        dj = gameObject.GetComponent<DragObject>();
        dj.OnTouchBegin += OnTexTouchBegin;
        dj.OnTouchEnd += OnTexTouchEnd;
        dj.OnMoveEnd += OnTexMoveEnd;

        mGestureProcessor = new GestureProcessor();
        //双指缩放的注册
        mGestureProcessor.onDoubleTouchBegin += OnDoubleTouchBegin;
        mGestureProcessor.onDoubleMoving += OnDoubleTexMoving;
        mGestureProcessor.onDoubleTouchEnd += OnDoubleTouchEnd;

        if (gameObject.GetComponent<UISprite>().spriteName.StartsWith("gem"))
        {
            isGem = true;
        }
    }

    protected override void SuperUpdate()
    {
        base.SuperUpdate();
        // Without this per-frame poll no double-touch callbacks are raised.
        mGestureProcessor.Update();
    }

    protected bool OnTexTouchBegin(DragObject sender)
    {
        if (OnTouchBegin != null)
            OnTouchBegin(this);

        return false;
    }

    protected bool OnTexMoveEnd(DragObject sender)
    {
        if (OnMoveEnd != null)
            OnMoveEnd(this, sender.transform.position);

        return false;
    }
    protected bool OnTexTouchEnd(DragObject sender)//拖动的话 结束后刷新一个picktarget
    {
        // Refreshed before listeners run, so OnTouchEnd handlers read the point under the
        // sticker's final position.
        RefrshHitPos();

        if (OnTouchEnd != null)
            OnTouchEnd(this);

        return true;
    }

    /// <summary>
    /// Turning off the drag component stops a two-finger touch from also moving the sticker;
    /// OnDoubleTouchEnd turns it back on.
    /// </summary>
    protected void OnDoubleTouchBegin(Vector2 vate,float simulate)
    {
        dj.enabled = false;
        if (this.OnDoubleBegin != null)
        {
            OnDoubleBegin(this);
        }
    }

    protected void OnDoubleTexMoving(Vector2 mousePosition,float simulate)
    {

        Debug.Log("2#");
        if (OnDoubleMoving != null)
        {
            // Only the gesture's float is forwarded; the touch position is dropped.
            OnDoubleMoving(this, simulate);
        }
    }

    protected void OnDoubleTouchEnd(Vector2 mousePosition,float simulate)
    {
        dj.enabled = true;
        if (OnDoubleEnd!=null)
        {
            OnDoubleEnd(this);
        }

    }


    public void RefrshHitPos()//频繁的射线检测 在pc 5个texItem时会有一定帧数下降 保险起见 可以仅只在需要使用hitPos的时候（比如顺滑型拖动）
    {
        // The sticker's UI position goes through the UI camera to screen space, then a ray from
        // the main camera is cast into the scene from that point.
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(this.transform.position));
        RaycastHit[] raycastAll = Physics.RaycastAll(ray);
        for (int i = 0; i < raycastAll.Length; i++)
        {
            // Each hit tagged "paper" overwrites hitPos, so the last such hit wins; with no paper
            // hit the previous value stays.
            if (raycastAll[i].collider.tag == "paper")
            {
                hitPos = raycastAll[i].textureCoord;
            }
        }
    }
}
