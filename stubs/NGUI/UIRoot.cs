// Stands in for NGUI's UIRoot: the top of the interface, scaled so that its height is a set number of virtual pixels.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Constrained;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>The height of the screen in the interface's virtual pixels.</summary>
    int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Flexible)
                return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
            return manualHeight;
        }
    }

    /// <summary>Virtual pixels per screen pixel.</summary>
    public float pixelSizeAdjustment
    {
        get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
    }

    void Awake() { if (!list.Contains(this)) list.Add(this); }
    void OnDestroy() { list.Remove(this); }

    void Start() { UpdateScale(); }
    void Update() { UpdateScale(); }

    // An orthographic camera of size 1 spans 2 world units from bottom to top, so the root is scaled to fit its height in them.
    void UpdateScale()
    {
        float size = 2f / activeHeight;
        Vector3 ls = transform.localScale;
        if (Mathf.Abs(ls.x - size) > float.Epsilon || Mathf.Abs(ls.y - size) > float.Epsilon)
            transform.localScale = new Vector3(size, size, size);
    }
}
