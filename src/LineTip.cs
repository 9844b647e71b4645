/*
 * Steps through four hint lines named "line01".."line04", showing one at a time. The list and the
 * current panel are static, so the static ShowLine, HideLine and ChangeLine act on whichever
 * instance ran Awake last. ShowLine starts looping fades, HideLine stops them, and a click on any
 * child notifies the love letter and advances to the next line.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class LineTip : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances. Awake points it at the instance's own lineTipList.
    /// </summary>
    public static List<GameObject> lineList = new List<GameObject>();

    public List<GameObject> lineTipList = new List<GameObject>();
    protected static UIPanel curLine = null;

    public Lovelrtter mLoveLrtter;

    protected void Awake()
    {
        // lineTip
        for (int i = 1; i < 5; i++)
        {
            lineTipList.Add(WJUtils.FindGameObjectByName(gameObject, "line0" + i));
        }
        NGUIEventDelegate[] eventDeleteList = gameObject.GetComponentsInChildren<NGUIEventDelegate>();
        foreach (var item in eventDeleteList)
        {
            if (item != null)
            {
                item.OnTouchBegin += OnTouchBeginLine;
                // Every NGUIEventDelegate under this object gets the same handlers, so a click on
                // any line advances the sequence.
                item.OnSingleClick += OnClickLine;
                item.OnTouchEnd += OnTouchEndLine;
            }
        }
        for (int i = 0; i < lineTipList.Count; ++i)
        {
            lineTipList[i].SetActive(false);
        }

        lineList = lineTipList;
        // The sequence starts at line01, which is hidden until ShowLine is called.
        curLine = lineList[0].GetComponent<UIPanel>();
    }

    public static void ShowLine()
    {
        curLine.gameObject.SetActive(true);
        curLine.alpha = 1f;

        DOTween.Kill(curLine);
        UISprite[] spArray = curLine.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < spArray.Length; i++)
        {
            var sp = spArray[i];
            if (sp.gameObject.name.StartsWith("Bg"))
            {
                // Tweening by the panel as target lets DOTween.Kill(curLine) stop these endless
                // "Bg" fades in ShowLine and HideLine.
                DOTween.To(() => sp.alpha, al => sp.alpha = al, 0f, 1f).SetLoops(-1).SetTarget(curLine);
            }
        }

        var arrow = WJUtils.FindComponent<UISprite>(curLine.gameObject, "arrow");
        // The arrow sequence is tagged "arrow", so a repeat call kills the old loop before it
        // builds a new one.
        DOTween.Kill("arrow");
        Sequence mySequence = DOTween.Sequence();//创建序列
        mySequence.AppendInterval(0.5f);
        mySequence.Append(DOTween.To(() => arrow.alpha, al => arrow.alpha = al, 0f, 0.5f));
        mySequence.AppendInterval(0f);
        mySequence.Append(DOTween.To(() => arrow.alpha, al => arrow.alpha = al, 1f, 0.5f));
        mySequence.SetLoops(-1);
        mySequence.SetId("arrow");
    }
    
    public static void HideLine()
    {
        DOTween.Kill(curLine);
        curLine.alpha = 1f;
        curLine.gameObject.SetActive(false);
    }

    protected void OnTouchBeginLine(NGUIEventDelegate sender)
    {
    }

    protected void OnClickLine(NGUIEventDelegate sender)
    {
        mLoveLrtter.ClickLine();
        ChangeLine();
    }

    protected void OnTouchEndLine(NGUIEventDelegate sender)
    {
    }

    public static void ChangeLine()
    {
        if (curLine != null)
        {
            HideLine();
            int i = 0;
            // The position is found by name. For example, when the current line is line02, i
            // becomes 1 and the next line is line03.
            for (int j = 0; j < lineList.Count; j++)
            {
                if (lineList[j].name == curLine.name)
                {
                    i = j;
                }
            }
            // On the last line the current line stays put and stays hidden. The next line is not
            // shown here, so ShowLine must be called to display it.
            if (i + 1 < lineList.Count)
            {
                curLine = lineList[i + 1].GetComponent<UIPanel>();
                curLine.alpha = 1f;
            }
        }
    }


}
