// Stands in for NGUI's NGUITools: helpers to add children and find components up the hierarchy.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty child of the parent, on its layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A copy of the prefab made a child of the parent, keeping the prefab's local placement.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A new child holding a component of that type, named after it; a widget gets a depth above its siblings.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        T comp = go.AddComponent<T>();
        UIWidget w = comp as UIWidget;
        if (w != null && parent != null) w.depth = CalculateNextDepth(parent);
        return comp;
    }

    /// <summary>One more than the highest widget depth under the object.</summary>
    static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
            depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? FindInParents<T>(go.transform) : null;
    }

    /// <summary>The first component of that type on the object or any object above it.</summary>
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T[] found = t.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }

    public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }

    public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go != null) UpdateWidgetCollider(go.GetComponent<BoxCollider>(), considerInactive);
    }

    /// <summary>Fits the box collider to the widget on its object, or to the widgets under it.</summary>
    public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
    {
        if (box == null) return;
        GameObject go = box.gameObject;
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null)
        {
            Vector3[] c = w.localCorners;
            box.center = new Vector3((c[0].x + c[2].x) * 0.5f, (c[0].y + c[2].y) * 0.5f, box.center.z);
            box.size = new Vector3(c[2].x - c[0].x, c[2].y - c[0].y, box.size.z);
        }
        else
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, considerInactive);
            box.center = b.center;
            box.size = new Vector3(b.size.x, b.size.y, box.size.z);
        }
    }
}
