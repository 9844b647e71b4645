/*
 * Popup message box with any mix of Yes, No and OK buttons chosen by a bit flag. Popup sets the
 * text, flags and callback. SuperStart applies them when the box starts. Each button hides the box
 * and then reports its result to the callback.
 */
using UnityEngine;

public class MessageBox : PopupBoxBase 
{
    /// <summary>
    /// Bit flags: Yes 1, No 2, OK 4, so values can be combined.
    /// </summary>
    public enum Result{ 
        Yes = 1 << 0, 
        No = 1 << 1, 
        OK = 1 << 2, 
        All= Yes | No | OK 
    };

    public delegate void EventMessageBoxCallback( Result result);

    public string Text = string.Empty;

    /// <summary>
    /// Read only in SuperStart.
    /// </summary>
    public int MsgBoxFlag= (int)Result.Yes;
    
    protected UILabel mLabelText = null;

    protected UIButton mButtonYes = null;

    protected UIButton mButtonNo = null;

    protected UIButton mButtonOK = null;

    public EventMessageBoxCallback OnCallback = null;

    /// <summary>
    /// The default flag is Yes|No = 3.
    /// </summary>
    public static MessageBox Popup(string text, int msgboxFlag = (int)(Result.Yes | Result.No), EventMessageBoxCallback callback = null, string prefabPath = "UI/MessageBox")
    {
        MessageBox box = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root")).AddComponent<MessageBox>();
        
        box.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);

        // Set after Show; SuperStart reads these later, so they still take effect.
        box.MsgBoxFlag= msgboxFlag;

        box.OnCallback = callback;
        box.Text = text;
        
        return box;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        mLabelText = WJUtils.FindComponent<UILabel>(gameObject, "Description");
        mButtonYes = WJUtils.FindComponent<UIButton>(gameObject, "Yes");
        mButtonNo = WJUtils.FindComponent<UIButton>(gameObject, "No");
        mButtonOK = WJUtils.FindComponent<UIButton>(gameObject, "Ok");

        mButtonOK.onClick.Add(new EventDelegate(this, "OnClickOk"));
        mButtonNo.onClick.Add(new EventDelegate(this, "OnClickNo"));
        mButtonYes.onClick.Add(new EventDelegate(this, "OnClickYes"));

        // Flag 5 (Yes|OK) shows Yes and OK and hides No.
        mButtonNo.gameObject.SetActive((MsgBoxFlag & (int)Result.No) != 0);
        mButtonOK.gameObject.SetActive((MsgBoxFlag & (int)Result.OK) != 0);
        mButtonYes.gameObject.SetActive((MsgBoxFlag & (int)Result.Yes) != 0);

        mLabelText.text = Text;
    }

    private void OnClickOk()
    {
        // The callback runs after Hide starts, so it may open another box.
        Hide(null);

        if (OnCallback != null)
        {
            OnCallback(Result.OK);
        }
    }

    private void OnClickYes()
    {
        Hide(null);

        if (OnCallback != null)
        {
            OnCallback(Result.Yes);
        }
    }

    private void OnClickNo()
    {
        Hide(null);

        if (OnCallback != null)
        {
            OnCallback(Result.No);
        }
    }

}
