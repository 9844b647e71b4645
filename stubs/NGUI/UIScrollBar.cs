// Stands in for NGUI's UIScrollBar: a progress bar whose value is the scroll position of a scroll view.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
    [SerializeField] protected float mSize = 1f;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
