using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A long list in a clipped NGUI panel with only as many row objects as the clip region shows.
/// Rows stack downwards from the top of the clip region, mItemSpace apart; each row shown gets its
/// data through an OnDataChanged(data) message. When the panel scrolls, rows that leave the region
/// are handed to the data coming in, and new row objects are asked of OnCreateSubItem only when
/// none is free.
/// </summary>
public class ScrollViewSwapper : MonoBehaviour
{
    public delegate GameObject EventCreateSubItem();
    public event EventCreateSubItem OnCreateSubItem;

    [SerializeField]
    protected float mItemSpace = 40f;

    protected UIPanel mPanel;
    protected List<object> mDatas = new List<object>();
    protected Dictionary<int, GameObject> mShown = new Dictionary<int, GameObject>();
    protected List<GameObject> mFree = new List<GameObject>();
    protected float mTop;
    protected bool mHasTop;
    protected bool mDirty;

    public void Add(object data)
    {
        mDatas.Add(data);
        mDirty = true;
    }

    void LateUpdate()
    {
        if (mPanel == null)
            mPanel = GetComponent<UIPanel>();
        Vector4 clip = mPanel.finalClipRegion;
        if (!mHasTop)
        {
            mHasTop = true;
            mTop = clip.y + clip.w * 0.5f;
        }

        // Row i sits at mTop - (i + 0.5) * mItemSpace; one row more is kept at each edge.
        int first = Mathf.Max(0, Mathf.FloorToInt((mTop - (clip.y + clip.w * 0.5f)) / mItemSpace) - 1);
        int last = Mathf.Min(mDatas.Count - 1, Mathf.CeilToInt((mTop - (clip.y - clip.w * 0.5f)) / mItemSpace));

        List<int> leaving = new List<int>();
        foreach (int i in mShown.Keys)
        {
            if (i < first || i > last)
                leaving.Add(i);
        }
        foreach (int i in leaving)
        {
            mFree.Add(mShown[i]);
            mShown.Remove(i);
        }

        for (int i = first; i <= last; i++)
        {
            GameObject row;
            if (mShown.TryGetValue(i, out row) && !mDirty)
                continue;
            if (row == null)
            {
                if (mFree.Count > 0)
                {
                    row = mFree[mFree.Count - 1];
                    mFree.RemoveAt(mFree.Count - 1);
                }
                else
                {
                    row = OnCreateSubItem();
                    row.transform.parent = transform;
                    row.transform.localScale = Vector3.one;
                    row.layer = gameObject.layer;
                }
                mShown[i] = row;
            }
            row.SetActive(true);
            row.transform.localPosition = new Vector3(0f, mTop - (i + 0.5f) * mItemSpace, 0f);
            row.SendMessage("OnDataChanged", mDatas[i], SendMessageOptions.DontRequireReceiver);
        }
        foreach (GameObject row in mFree)
        {
            row.SetActive(false);
        }
        mDirty = false;
    }
}
