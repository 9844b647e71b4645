/*
 * Dialogue popup in which a character's speech bubbles are switched by name. SuperAwake finds the
 * PMiniGame on PBase, notes whether the current page starts with P001, collects popo's talk_0
 * children and hooks the mask touch. Its "Show"+name event sets the light angle and shows the
 * window, after 2 s when isDelay is set. On P001 pages it also reads speakLabelNum and subscribes
 * to pause. Touching the mask plays a sound. On P001 pages it then reloads the P001 scene and
 * resets its state; on other pages it hides and runs clickCallback. AddCallBack replaces that mask
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 游戏第一关小皇后说话界面
/// </summary>
public class SpeakWindow : PopupBoxBase
{
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void clickCallback;
    [HideInInspector]
    public UILabel contentLabel;

    public bool isDelay = true;
    public delegate void ResetDress();
    public event ResetDress OnResetDress;

    protected int information = -1;
    protected NGUIEventDelegate maskDele;
    protected bool isP001Scene;
    protected CustomAnimator mRole;
    protected List<GameObject> talkList = new List<GameObject>();
    protected GameObject mQuee;

    #region 公共方法

    #endregion

    #region Unity回调
    protected override void SuperAwake()
    {
        base.SuperAwake();

        PrefabSingleton<GameUtils>.Instance.addEvent("Show" + this.name, () =>
        {
            GameObject dir_l = GameObject.Find("Art/Directional light");
            if (dir_l != null)
            {
                dir_l.transform.localEulerAngles = new Vector3(50, 280, 0);
            }
            if (canClick)
            {
                // Show is skipped when canClick is false, but the P001 setup below still runs.
                Show(isDelay ? 2.0f : 0, () =>
                {

                });
            }
            if (isP001Scene)
            {
                information = P001Scenes.speakLabelNum;
                curGame.GetComponent<P001Base>().OnPause += PauseGame;

            }
        });



        maskDele = this.gameObject.FindComponent<NGUIEventDelegate>("mask");
        maskDele.OnTouchEnd += OnClickMask;

        curGame = GameObject.Find("PBase").GetComponent<PMiniGame>();
        // This flag decides what a mask touch does: P001 pages restart the scene, and other pages
        // hide and call back.
        isP001Scene = curGame.QueryCurrentPage().StartsWith("P001") ? true : false;
        mQuee = this.gameObject.FindGameObjectByNameInAllChildren("Quee");

        GameObject popo = this.gameObject.FindGameObjectByNameInAllChildren("popo");
        // Only children whose names start with talk_0 become bubbles that Talk can select.
        foreach (Transform child in popo.transform)
        {
            if (child.name.StartsWith("talk_0"))
            {
                talkList.Add(child.gameObject);
            }
        }
    }
    #endregion

    #region 自定义方法
    protected void Jude()
    {
        // The scene change is requested before the static P001 state is reset.
        curGame.GotoScene("P001", "LoadingScene");
        P001Scenes.ResetP001Scenes();
    }

    protected void OnClickMask(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("Common:001");
        if (isP001Scene)
        {

            Debug.Log("isP001Scene: "+information);
            Jude();
            Hide(() =>
            {
            }, false);
        }
        else
        {
            Hide(() =>
            {
                if (clickCallback != null)
                {
                    clickCallback();
                }
            });
        }
    }
    #endregion

    #region 外部调用方法
    public void Talk(string name)
    {
        foreach (GameObject item in talkList)
        {
            // Only the child whose name equals name is shown, so an unknown name hides every
            // bubble.
            if (item.name != name)
                item.SetActive(false);
            else
                item.SetActive(true);
        }

    }

    // 加入回调
    public void AddCallBack(ED_Void callback)
    {
        // Removes the default handler so the mask runs only the given callback. Each call adds
        // another lambda, and lambdas added earlier stay subscribed.
        maskDele.OnTouchEnd -= OnClickMask;
        maskDele.OnTouchEnd += (p) =>
        {
            callback();
        };
    }

    #endregion
    protected void PauseGame(bool pause)
    {
        if (pause)
        {
            // Pauses and resumes all DOTween tweens globally, along with this object's schedules.
            this.gameObject.pauseAllSchedule();
            DOTween.PauseAll();
        }
        else
        {
            this.gameObject.resumeAllAction();
            DOTween.PlayAll();
        }
    }
}
