// Stands in for NGUI's UIScrollView: content under a clipping panel that the finger drags, that glides on and springs back inside the panel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public float momentumAmount = 35f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    UIPanel mPanel;
    bool mPressed = false;
    bool mDragStarted = false;
    Vector3 mMomentum = Vector3.zero;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) { UIPanel[] p = GetComponents<UIPanel>(); mPanel = p.Length > 0 ? p[0] : gameObject.AddComponent<UIPanel>(); }
            return mPanel;
        }
    }

    /// <summary>The box around the content's widgets, in the scroll view's own space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false); } }

    bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    void OnEnable()
    {
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
    }

    void OnDisable()
    {
        if (horizontalScrollBar != null) EventDelegate.Remove(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Remove(verticalScrollBar.onChange, OnScrollBar);
    }

    bool mIgnoreBars = false;

    void OnScrollBar()
    {
        if (mIgnoreBars) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    /// <summary>Moves the content and the clip region together, so the content appears to slide by that much.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        panel.clipOffset -= new Vector2(relative.x, relative.y);
        UpdateScrollbars();
    }

    /// <summary>Moves the content by a world-space offset.</summary>
    void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>Puts the content so that the shown area sits at that fraction of it: 0,0 the top left, 1,1 the bottom right.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        DisableSpring();
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        float left = b.min.x + clip.z * 0.5f, right = b.max.x - clip.z * 0.5f;
        float top = b.max.y - clip.w * 0.5f, bottom = b.min.y + clip.w * 0.5f;
        if (right < left) left = right = b.center.x;
        if (top < bottom) top = bottom = b.center.y;
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = clip.x - Mathf.Lerp(left, right, x);
        if (canMoveVertically) move.y = clip.y - Mathf.Lerp(top, bottom, y);
        transform.localPosition += move;
        panel.clipOffset -= new Vector2(move.x, move.y);
        mMomentum = Vector3.zero;
        if (updateScrollbars) UpdateScrollbars();
    }

    /// <summary>Back to the start of the content.</summary>
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
        SetDragAmount(0f, 0f, true);
    }

    /// <summary>Sets the scroll bars to where the shown area is in the content.</summary>
    public void UpdateScrollbars()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        mIgnoreBars = true;
        if (horizontalScrollBar != null)
        {
            float range = b.size.x - clip.z;
            horizontalScrollBar.value = range > 0f ? Mathf.Clamp01((clip.x - clip.z * 0.5f - b.min.x) / range) : 0f;
        }
        if (verticalScrollBar != null)
        {
            float range = b.size.y - clip.w;
            verticalScrollBar.value = range > 0f ? Mathf.Clamp01((b.max.y - (clip.y + clip.w * 0.5f)) / range) : 0f;
        }
        mIgnoreBars = false;
    }

    void DisableSpring()
    {
        SpringPanel[] sp = GetComponents<SpringPanel>();
        if (sp.Length > 0) sp[0].enabled = false;
    }

    /// <summary>Brings the content back inside the panel, at once or by a spring; false when it was inside.</summary>
    bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!canMoveHorizontally) constraint.x = 0f;
        if (!canMoveVertically) constraint.y = 0f;
        if (constraint.sqrMagnitude < 0.1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring) SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
        else MoveRelative(constraint);
        mMomentum = Vector3.zero;
        return true;
    }

    /// <summary>The finger went down on (true) or left (false) the content.</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            mMomentum = Vector3.zero;
            mPressed = true;
            mDragStarted = false;
            DisableSpring();
        }
        else if (mPressed)
        {
            mPressed = false;
            if (restrictWithinPanel) RestrictWithinBounds(dragEffect != DragEffect.MomentumAndSpring);
            mDragStarted = false;
        }
    }

    /// <summary>The pressed finger moved: the content follows it along the allowed axes.</summary>
    public void Drag()
    {
        if (!mPressed || UICamera.currentTouch == null) return;
        mDragStarted = true;
        Vector3 offset = WorldDelta(UICamera.currentTouch.pos, UICamera.currentTouch.delta);
        Vector3 local = transform.InverseTransformDirection(offset);
        if (!canMoveHorizontally) local.x = 0f;
        if (!canMoveVertically) local.y = 0f;
        local.z = 0f;
        offset = transform.TransformDirection(local);
        if (dragEffect != DragEffect.None) mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveAbsolute(offset);
        if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true);
    }

    // The finger's move in world space: under a UIRoot, screen pixels are the root's virtual pixels times its adjustment; else through the camera.
    Vector3 WorldDelta(Vector2 pos, Vector2 delta)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null) return root.transform.TransformVector(delta * root.pixelSizeAdjustment);
        Camera cam = UICamera.currentCamera != null ? UICamera.currentCamera : UICamera.mainCamera;
        if (cam == null) return Vector3.zero;
        float depth = cam.WorldToScreenPoint(transform.position).z;
        Vector2 was = pos - delta;
        return cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, depth)) - cam.ScreenToWorldPoint(new Vector3(was.x, was.y, depth));
    }

    // After the finger is lifted the content glides on and slows down, then is brought back inside.
    void LateUpdate()
    {
        if (mPressed || mMomentum.sqrMagnitude < 0.00000001f) return;
        Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, Time.deltaTime);
        MoveAbsolute(offset);
        if (restrictWithinPanel) RestrictWithinBounds(dragEffect != DragEffect.MomentumAndSpring);
        if (mMomentum.sqrMagnitude < 0.00000001f) mMomentum = Vector3.zero;
    }
}
