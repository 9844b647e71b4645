// Stands in for NGUI's UIInput: a text field whose value its label shows, with onChange and onSubmit delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (mValue == v) return;
            mValue = v;
            if (label != null) label.text = v;
            UIInput previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    /// <summary>The text was confirmed: runs the onSubmit delegates.</summary>
    public void Submit()
    {
        UIInput previous = current;
        current = this;
        try { EventDelegate.Execute(onSubmit); }
        finally { current = previous; }
    }
}
