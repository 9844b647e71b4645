// Stands in for NGUI's SpringPanel: pulls a panel to a target position like a spring, moving its clip region the other way.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;

        // The content stays where it shows: the panel's clip region moves back by what the panel moved.
        UIPanel[] panel = GetComponents<UIPanel>();
        Vector3 moved = after - before;
        if (panel.Length > 0) panel[0].clipOffset -= new Vector2(moved.x, moved.y);
        UIScrollView[] sv = GetComponents<UIScrollView>();
        if (sv.Length > 0) sv[0].UpdateScrollbars();

        if (done)
        {
            enabled = false;
            SpringPanel previous = current;
            current = this;
            try { if (onFinished != null) onFinished(); }
            finally { current = previous; }
        }
    }

    /// <summary>Starts the object's spring (added if missing) towards the local position.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel[] found = go.GetComponents<SpringPanel>();
        SpringPanel sp = found.Length > 0 ? found[0] : go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
