/*
 * Implements one tab of a tab group: two buttons stand for the selected and unselected look, and
 * selecting one box clears every other ScrollCheckBox under the same parent. The IsSelected setter
 * only records the change and calls Dirty(); the visual swap and the showing, fading or hiding of
 * TargetPage happen in OnDoRefresh. Clicks on either button raise OnClick so a container can
 * react.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;


public class ScrollCheckBox : DirtyObject {
    public delegate void EventScrollCheckBox(ScrollCheckBox sender);

    public UIButton SelectedButton = null;
    public UIButton UnSelectedButton = null;
    public GameObject TargetPage = null;                        // 关联界面，一组界面通过 checkbox 控制显示隐藏
    public string ScrollItemKey = string.Empty;                 // 标识需要显示的 item
    public bool IsChoosed = false;

    public event EventScrollCheckBox OnClick = null;                        // 点击时的回调事件

    protected bool mIsSelected = false;

    /// <summary>
    /// Deselecting siblings recurses only one level: a sibling set to false does not search again,
    /// and the setter does nothing when the value is unchanged.
    /// </summary>
    public bool IsSelected {
        get {
            return this.mIsSelected;
        }

        set {
            if(this.mIsSelected != value) {
                this.mIsSelected = value;

                if(this.mIsSelected) {
                    // 自动清除其他 checkbox 的选中状态
                    ScrollCheckBox[] _boxes = QueryCheckBoxsInParent();
                    if(_boxes != null) {
                        for(int i = 0; i < _boxes.Length; ++i) {
                            if(_boxes[i] != this) {
                                _boxes[i].IsSelected = false;
                            }
                        }
                    }
                }

                Dirty();
            }
        }
    }

    void Start() {
        this.SelectedButton.onClick.Add(new EventDelegate(this, "OnClickSelecteBtn"));
        this.UnSelectedButton.onClick.Add(new EventDelegate(this, "OnClickUnSelecteBtn"));
    }

    /// <summary>
    /// GetComponentsInChildren also returns this box and any boxes nested deeper under the parent,
    /// not only direct siblings.
    /// </summary>
    protected ScrollCheckBox[] QueryCheckBoxsInParent() {
        return transform.parent.gameObject.GetComponentsInChildren<ScrollCheckBox>();
    }

    protected void OnClickSelecteBtn() {
        if(this.OnClick != null) {
            this.OnClick(this);
        }
    }

    /// <summary>
    /// OnClick is raised before IsSelected becomes true, so listeners still see the box as
    /// unselected during the event.
    /// </summary>
    protected void OnClickUnSelecteBtn() {
        if(this.OnClick != null) {
            this.OnClick(this);
        }

        this.IsSelected = true;
    }

    protected override void OnDoRefresh() {
        base.OnDoRefresh();

        SelectedButton.gameObject.SetActive(this.IsSelected);
        UnSelectedButton.gameObject.SetActive(!this.IsSelected);

        if(TargetPage) {

            UIPanel _panel = TargetPage.GetComponent<UIPanel>();
            if (_panel)
            {
                // Killing tweens with the panel as id stops a fade still running from an earlier
                // selection before a new one starts.
                DOTween.Kill(_panel);

                if (this.IsSelected)
                {
                    _panel.gameObject.SetActive(true);

                    //播放动画
                    if (_panel.alpha != 1f)
                    {
                        // Fades alpha to 1 over 0.3 s only when it is not already 1; deselection
                        // hides the page at once with no fade.
                        DOTween.To(() => _panel.alpha, (alpha) => { _panel.alpha = alpha; }, 1f, 0.3f).SetId<Tweener>(_panel);
                    }
                }
                else
                {
                    _panel.gameObject.SetActive(false);
                }
            }
            else
            {
                TargetPage.gameObject.SetActive(this.IsSelected);
            }

        }
    }

}
