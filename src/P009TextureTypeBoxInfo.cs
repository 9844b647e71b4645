/*
 * Animates a box lid with DOTween using two lid objects, one closed and one open, each at its own
 * pose. Each move animates the visible lid onto the other lid's pose, then swaps which one is
 * shown and snaps the moved lid back. Awake must run first so the closed lid's starting pose is
 * recorded. Open stops the TweenScale pulses on the box and on targetBtn.
 */
using UnityEngine;
using DG.Tweening;

public class P009TextureTypeBoxInfo : MonoBehaviour
{
    public Transform headOn;  //开盖头
    public Transform headClose;  //关盖头
    public string key = string.Empty;
    public Transform gem;
    public Transform light;
    public GameObject targetBtn;
    protected Vector3 oldPos = Vector3.zero;
    protected Vector3 oldRos = Vector3.zero;

    void Awake()
    {
        // The key ends with the last character of the object name, so a name ending in "3" gives
        // "btn_type03".
        key = "btn_type0" + gameObject.name.Substring(gameObject.name.Length - 1, 1);
        headOn = WJUtils.FindGameObjectByName(gameObject, "decoration_head").transform;
        headClose = WJUtils.FindGameObjectByName(gameObject, "decoration_head_close").transform;
        gem = WJUtils.FindGameObjectByName(gameObject, "gem").transform;
        light = WJUtils.FindGameObjectByName(gameObject, "decoration_light").transform;

        headClose.gameObject.SetActive(true);
        headOn.gameObject.SetActive(false);
        light.gameObject.SetActive(false);
        // Recorded before any animation so Close can aim the open lid at the closed pose and Open
        // can restore the closed lid afterwards.
        oldPos = headClose.transform.localPosition;
        oldRos = headClose.transform.localEulerAngles;
    }

    public void Open()
    {
        targetBtn.GetComponent<TweenScale>().enabled = false;
        gameObject.GetComponent<TweenScale>().enabled = false;
        targetBtn.transform.localScale = gameObject.transform.localScale = Vector3.one;
            
        headClose.transform.DOLocalMove(headOn.transform.localPosition, 0.6f);
        headClose.transform.DOLocalRotate(headOn.transform.localEulerAngles, 0.6f).OnComplete(() =>
        {
            // The swap waits until the rotation ends; the closed lid is then reset to its rest
            // pose so the next Close and Open start from it.
            ChangeShow(true);
            headClose.transform.localEulerAngles = oldRos;
            headClose.transform.localPosition = oldPos;
        });
    }

    public void Close()
    {
        Vector3 oldP = headOn.transform.localPosition;
        Vector3 oldR = headOn.transform.localEulerAngles;
        headOn.transform.DOLocalMove(oldPos, 0.3f);
        headOn.transform.DOLocalRotate(oldRos, 0.3f).OnComplete(() =>
        {
            ChangeShow(false);
            headOn.transform.localPosition = oldP;
            headOn.transform.localEulerAngles = oldR;
            // Both pulses that Open stopped are turned back on.
            targetBtn.GetComponent<TweenScale>().enabled = true;
            gameObject.GetComponent<TweenScale>().enabled = true;
        });
    }

    protected void ChangeShow(bool open)
    {
        headClose.gameObject.SetActive(!open);
        headOn.gameObject.SetActive(open);
        light.gameObject.SetActive(open);
    }
}
