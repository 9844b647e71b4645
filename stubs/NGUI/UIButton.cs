// Stands in for NGUI's UIButton: runs its onClick delegates when clicked, and shows its sprite for each state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    enum State { Normal, Pressed, Disabled }

    /// <summary>The button whose onClick delegates are running.</summary>
    public static UIButton current;

    public GameObject tweenTarget;
    public string pressedSprite;
    public string disabledSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    State mState = State.Normal;

    UISprite targetSprite
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            UISprite[] sp = go.GetComponents<UISprite>();
            return sp.Length > 0 ? sp[0] : null;
        }
    }

    /// <summary>The sprite shown in the normal state; setting it shows it at once when the button is in that state.</summary>
    public string normalSprite
    {
        get { CacheNormal(); return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal) SetSprite(value);
        }
    }

    /// <summary>Whether the button takes clicks: the script enabled and its collider, if any, enabled.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider[] col = GetComponents<Collider>();
            return col.Length == 0 || col[0].enabled;
        }
        set
        {
            Collider[] col = GetComponents<Collider>();
            if (col.Length > 0) col[0].enabled = value;
            enabled = value;
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    void SetState(State state)
    {
        CacheNormal();
        mState = state;
        if (state == State.Pressed) SetSprite(pressedSprite);
        else if (state == State.Disabled) SetSprite(disabledSprite);
        else SetSprite(mNormalSprite);
    }

    // The normal sprite is the one the target shows until a state changes it.
    void CacheNormal()
    {
        if (!string.IsNullOrEmpty(mNormalSprite)) return;
        UISprite sp = targetSprite;
        mNormalSprite = sp != null ? sp.spriteName : "";
    }

    void SetSprite(string sprite)
    {
        UISprite sp = targetSprite;
        if (sp != null && !string.IsNullOrEmpty(sprite)) sp.spriteName = sprite;
    }

    void OnPress(bool isPressed)
    {
        if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal);
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try { EventDelegate.Execute(onClick); }
            finally { current = null; }
        }
    }
}
