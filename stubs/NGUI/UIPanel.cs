// Stands in for NGUI's UIPanel: draws the widgets under it, with its alpha, depth, render queue and clip region.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

    public static List<UIPanel> list = new List<UIPanel>();

    public List<UIWidget> widgets = new List<UIWidget>();
    public int startingRenderQueue = 3000;

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Clipping mClipping = Clipping.None;
    // The clip rectangle as centre x, y and size x, y, before the offset.
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    /// <summary>The area the panel shows, in its own space: the clip rectangle moved by the offset, or the whole screen when it does not clip.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping != Clipping.None)
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
            float h = Screen.height, w = Screen.width;
            UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
            if (root != null) { float adj = root.pixelSizeAdjustment; h *= adj; w *= adj; }
            return new Vector4(mClipOffset.x, mClipOffset.y, w, h);
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public void AddWidget(UIWidget w)
    {
        if (w != null && !widgets.Contains(w)) widgets.Add(w);
    }

    public void RemoveWidget(UIWidget w)
    {
        widgets.Remove(w);
    }

    /// <summary>How far content spanning min..max must move to lie within the shown area.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        return NGUIMath.ConstrainRect(min, max, areaMin, areaMax);
    }
}
