// Stands in for NGUI's UIWidget: a rectangle of the interface with its colour, alpha, depth, size and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    protected UIPanel mPanel;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    /// <summary>
    /// The stub only stores the depth, while NGUI's widget also leaves and rejoins its panel so
    /// that draw order follows the new depth.
    /// </summary>
    public int depth { get { return mDepth; } set { mDepth = value; } }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(2, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(2, value); }
    }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public virtual Texture mainTexture { get { return null; } set { } }

    public virtual Material material { get { return null; } set { } }

    /// <summary>The panel that draws the widget: the one given, else the nearest above it.</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            return mPanel;
        }
        set { mPanel = value; }
    }

    protected virtual void OnEnable()
    {
        if (panel != null) panel.AddWidget(this);
    }

    protected virtual void OnDisable()
    {
        if (mPanel != null) mPanel.RemoveWidget(this);
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = Mathf.Max(2, w);
        mHeight = Mathf.Max(2, h);
    }

    /// <summary>Snaps the widget to whole pixels: position and scale rounded.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }

    /// <summary>The widget's four corners in its own space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }
}
