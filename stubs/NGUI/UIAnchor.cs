// Stands in for NGUI's UIAnchor: keeps its object at a side or corner of the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera = null;
    public Side side = Side.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    void Start()
    {
        if (uiCamera == null)
        {
            UICamera cam = UICamera.FindCameraForLayer(gameObject.layer);
            uiCamera = cam != null ? cam.cachedCamera : UICamera.mainCamera;
        }
        Update();
    }

    void Update()
    {
        if (uiCamera == null) return;
        float vx = 0.5f, vy = 0.5f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) vx = 0f;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) vx = 1f;
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) vy = 0f;
        else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) vy = 1f;

        Vector3 screen = uiCamera.WorldToScreenPoint(transform.position);
        // The side is placed against the whole screen size here; NGUI's UIAnchor uses the camera's
        // pixel rectangle, or a container when one is set.
        screen.x = (vx + relativeOffset.x) * Screen.width + pixelOffset.x;
        screen.y = (vy + relativeOffset.y) * Screen.height + pixelOffset.y;
        Vector3 pos = uiCamera.ScreenToWorldPoint(screen);
        if ((pos - transform.position).sqrMagnitude > 0.00001f) transform.position = pos;
        if (runOnlyOnce) enabled = false;
    }
}
