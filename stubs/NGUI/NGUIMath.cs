// Stands in for NGUI's NGUIMath: pivots, widget bounds, rectangle constraints and spring damping.
using UnityEngine;

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    /// <summary>The box around the widgets under content (active ones unless asked), in relativeTo's space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = relativeTo.InverseTransformPoint(corner);
                if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
                else b.Encapsulate(p);
            }
        }
        return b;
    }

    /// <summary>The offset that moves the rectangle min..max into the area (or lets the area fit inside it when it is larger).</summary>
    public static Vector2 ConstrainRect(Vector2 min, Vector2 max, Vector2 areaMin, Vector2 areaMax)
    {
        Vector2 offset = Vector2.zero;
        for (int i = 0; i < 2; ++i)
        {
            float excess = (max[i] - min[i]) - (areaMax[i] - areaMin[i]);
            if (excess > 0f) { areaMin[i] -= excess; areaMax[i] += excess; }
            if (min[i] < areaMin[i]) offset[i] += areaMin[i] - min[i];
            if (max[i] > areaMax[i]) offset[i] -= max[i] - areaMax[i];
        }
        return offset;
    }

    /// <summary>The part of the remaining movement made in this step; the rest is kept and dies away over time.</summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        float keep = Mathf.Exp(-strength * deltaTime);
        Vector3 moved = velocity * (1f - keep);
        velocity *= keep;
        return moved;
    }

    /// <summary>A step of the way from one value to another, as a spring of that strength makes over the time.</summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
    }
}
