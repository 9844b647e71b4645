using UnityEngine;
using DG.Tweening;

/// <summary>
/// The maker's NGUI helpers: the active UIRoot, and scroll views moved over time.
/// </summary>
public static class WJNGUITools
{
    public static UIRoot GetActiveUIRoot()
    {
        foreach (UIRoot root in UIRoot.list)
        {
            if (root != null && root.gameObject.activeInHierarchy)
                return root;
        }
        GameObject go = GameObject.Find("UI Root");
        return go != null ? go.GetComponent<UIRoot>() : null;
    }

    public static GameObject GetActiveUIRootGameObject()
    {
        UIRoot root = GetActiveUIRoot();
        return root != null ? root.gameObject : null;
    }

    /// <summary>After delay, scrolls the view to its end and back to its start, over duration in all.</summary>
    public static void ScrollViewAutoScroll(UIScrollView scrollView, float duration, float delay = 0f)
    {
        DOTween.Kill(scrollView);
        Scroll(scrollView, 0f, 1f, duration * 0.5f).SetDelay(delay).OnComplete(() =>
        {
            Scroll(scrollView, 1f, 0f, duration * 0.5f);
        });
    }

    /// <summary>Scrolls the view from its start to progress (0 start, 1 end) over duration.</summary>
    public static void MoveScrollView(UIScrollView scrollView, float progress, float duration)
    {
        DOTween.Kill(scrollView);
        Scroll(scrollView, 0f, progress, duration);
    }

    static Tweener Scroll(UIScrollView scrollView, float from, float to, float duration)
    {
        float amount = from;
        return DOTween.To(() => amount, (float a) =>
        {
            amount = a;
            if (scrollView == null)
                return;
            if (scrollView.movement == UIScrollView.Movement.Vertical)
                scrollView.SetDragAmount(0f, a, false);
            else
                scrollView.SetDragAmount(a, 0f, false);
        }, to, duration).SetId(scrollView);
    }
}
