using UnityEngine;

/// <summary>
/// Base of the list and store entries: Dirty() marks the view stale and the next Update redraws it
/// once through OnDoRefresh. A new object starts stale, so it draws itself on its first frame.
/// </summary>
public class DirtyObject : MonoBehaviour
{
    protected bool mIsDirty = true;

    public bool IsDirty
    {
        get { return mIsDirty; }
        set { mIsDirty = value; }
    }

    /// <summary>
    /// Public and argument-free, so it can also be started by name (Invoke, InvokeRepeating).
    /// </summary>
    public void Dirty()
    {
        mIsDirty = true;
    }

    private void Update()
    {
        SuperUpdate();
    }

    protected virtual void SuperUpdate()
    {
        if (mIsDirty)
        {
            // Cleared first, so a Dirty() made while redrawing brings one more redraw.
            mIsDirty = false;
            OnDoRefresh();
        }
    }

    protected virtual void OnDoRefresh()
    {
    }
}
