// Stands in for NGUI's UICamera: the touch state and the OnPress/OnClick/OnDrag/... messages it sends to the touched object.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    /// <summary>One mouse button or finger: where it is, how far it moved and which objects it pressed and drags.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float clickTime = 0f;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool dragStarted = false;
    }

    public delegate MouseOrTouch GetTouchCallback(int id, bool createIfMissing);

    public static List<UICamera> list = new List<UICamera>();
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static UICamera current = null;
    public static Camera currentCamera = null;
    public static int currentTouchID = -100;
    public static MouseOrTouch currentTouch = null;

    static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

    /// <summary>The touch of that id, made when asked for and missing.</summary>
    public static GetTouchCallback GetTouch = delegate (int id, bool createIfMissing)
    {
        MouseOrTouch touch;
        if (!mTouches.TryGetValue(id, out touch) && createIfMissing)
        {
            touch = new MouseOrTouch();
            mTouches[id] = touch;
        }
        return touch;
    };

    public bool allowMultiTouch = true;
    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;

    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    /// <summary>The camera that draws the user interface: the first UICamera's, else the scene's main camera.</summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < list.Count; ++i)
                if (list[i] != null) return list[i].cachedCamera;
            return Camera.main;
        }
    }

    void Awake()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
    }

    /// <summary>Sends the message to the object, as the event system does (no receiver needed).</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The UICamera whose camera draws objects of that layer, or null.</summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        for (int i = 0; i < list.Count; ++i)
        {
            UICamera cam = list[i];
            if (cam != null && cam.cachedCamera != null && (cam.cachedCamera.cullingMask & mask) != 0) return cam;
        }
        return null;
    }

    // The camera that sees the object: its layer's UICamera, the UI camera under a UIRoot, else the main camera.
    static Camera CameraFor(GameObject go, out UICamera uiCam)
    {
        uiCam = FindCameraForLayer(go.layer);
        if (uiCam != null) return uiCam.cachedCamera;
        if (list.Count > 0) uiCam = list[0];
        if (NGUITools.FindInParents<UIRoot>(go) != null || Camera.main == null) return mainCamera;
        return Camera.main;
    }

    // Where the object is on the screen: the centre of its collider, else of its transform.
    static Vector2 ScreenPosOf(GameObject go, Camera cam)
    {
        Collider col = go.GetComponent<Collider>();
        Vector3 world = col != null ? col.bounds.center : go.transform.position;
        return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : Vector2.zero;
    }

    static Camera mTouchCam;
    static UICamera mTouchUICam;
    static GameObject mLastClicked;

    // Makes the touch current, as the event system does while it sends its messages.
    static MouseOrTouch Begin()
    {
        current = mTouchUICam;
        currentCamera = mTouchCam;
        currentTouchID = 0;
        currentTouch = GetTouch(0, true);
        return currentTouch;
    }

    static void End()
    {
        current = null;
        currentCamera = null;
        currentTouch = null;
        currentTouchID = -100;
    }

    static void Press(GameObject go)
    {
        mTouchCam = CameraFor(go, out mTouchUICam);
        MouseOrTouch touch = Begin();
        touch.pos = ScreenPosOf(go, mTouchCam);
        go = Hit(go, touch.pos);
        touch.delta = touch.totalDelta = Vector2.zero;
        touch.current = go;
        touch.pressed = go;
        touch.dragged = null;
        touch.dragStarted = false;
        touch.clickNotification = ClickNotification.Always;
        lastTouchPosition = touch.pos;
        Input.SetMouse(touch.pos, true);
        Notify(go, "OnPress", true);
        End();
    }

    static void Move(Vector2 step)
    {
        MouseOrTouch touch = Begin();
        touch.pos += step;
        touch.delta = step;
        touch.totalDelta += step;
        lastTouchPosition = touch.pos;
        Input.SetMouse(touch.pos, true);
        float threshold = current != null ? current.touchDragThreshold : 40f;
        if (touch.totalDelta.sqrMagnitude > threshold * threshold)
        {
            float click = current != null ? current.touchClickThreshold : 40f;
            if (touch.totalDelta.sqrMagnitude > click * click) touch.clickNotification = ClickNotification.None;
            if (!touch.dragStarted && touch.pressed != null)
            {
                // The drag begins once the finger moved past the threshold, and its first step carries all of that movement.
                touch.dragStarted = true;
                touch.dragged = touch.pressed;
                touch.delta = touch.totalDelta;
                Notify(touch.dragged, "OnDragStart", null);
            }
        }
        if (touch.dragStarted) Notify(touch.dragged, "OnDrag", touch.delta);
        End();
    }

    static void Release()
    {
        MouseOrTouch touch = Begin();
        touch.delta = Vector2.zero;
        Input.SetMouse(touch.pos, false);
        if (touch.dragStarted) Notify(touch.dragged, "OnDragEnd", null);
        Notify(touch.pressed, "OnPress", false);
        if (touch.dragged == touch.current || (touch.clickNotification != ClickNotification.None))
        {
            if (touch.clickNotification != ClickNotification.None && touch.pressed != null && touch.pressed == touch.current)
            {
                float time = Time.realtimeSinceStartup;
                GameObject go = touch.pressed;
                Notify(go, "OnClick", null);
                // A second click on the same object within 0.35 s is also a double click.
                if (go == mLastClicked && time >= touch.clickTime && time < touch.clickTime + 0.35f) Notify(go, "OnDoubleClick", null);
                touch.clickTime = time;
                mLastClicked = go;
            }
        }
        else if (touch.dragStarted)
        {
            Notify(touch.current, "OnDrop", touch.dragged);
        }
        touch.dragStarted = false;
        touch.pressed = null;
        touch.dragged = null;
        End();
    }

    /// <summary>Stand-in only: a tap on the object, pressed on one frame and released on the next, as a finger would give it.</summary>
    public static void Tap(GameObject go)
    {
        if (go == null) return;
        Press(go);
        PlayerLoop.Frame();
        Release();
        PlayerLoop.Frame();
    }

    /// <summary>Stand-in only: a finger pressed on the object, moved by delta screen pixels over a few frames, and lifted.</summary>
    public static void Drag(GameObject go, Vector2 delta)
    {
        if (go == null) return;
        const int steps = 5;
        Press(go);
        PlayerLoop.Frame();
        for (int i = 0; i < steps; ++i)
        {
            Move(delta / steps);
            PlayerLoop.Frame();
        }
        // The finger is lifted over whatever is under it then.
        MouseOrTouch touch = GetTouch(0, true);
        touch.current = Raycast(touch.pos) ?? touch.current;
        Release();
        PlayerLoop.Frame();
    }

    /// <summary>What the touch at the object's place reaches: nothing when its collider is off, an enabled collider
    /// of a higher depth that covers the place (such as an event mask), else the object.</summary>
    static GameObject Hit(GameObject go, Vector2 pos)
    {
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return null;
        GameObject top = Raycast(pos);
        return top != null && Depth(top) > Depth(go) ? top : go;
    }

    // The order in which touches reach objects: by their panel's depth, then by their widget's.
    static long Depth(GameObject go)
    {
        UIWidget[] w = go.GetComponents<UIWidget>();
        UIPanel panel = w.Length > 0 ? w[0].panel : NGUITools.FindInParents<UIPanel>(go);
        return (panel != null ? panel.depth : 0) * (1L << 32) + (w.Length > 0 ? w[0].depth : 0);
    }

    /// <summary>The object whose collider is under the screen point, the top widget first, else the nearest.</summary>
    static GameObject Raycast(Vector2 pos)
    {
        Camera cam = mTouchCam;
        if (cam == null) return null;
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(pos), Mathf.Infinity, cam.cullingMask);
        GameObject best = null;
        long bestDepth = long.MinValue;
        float bestDist = float.MaxValue;
        foreach (RaycastHit hit in hits)
        {
            GameObject go = hit.collider.gameObject;
            if (!go.activeInHierarchy) continue;
            long depth = Depth(go);
            if (depth > bestDepth || (depth == bestDepth && hit.distance < bestDist))
            {
                best = go;
                bestDepth = depth;
                bestDist = hit.distance;
            }
        }
        return best;
    }
}
