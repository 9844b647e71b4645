/*
 * Result popup that awards stars one after another. SuperAwake finds the P001Base game, subscribes
 * the pause handler, and registers a "Show"+name event. If clicks are allowed, that event shows
 * the window and then runs ChangeLabel and ShowScore. SuperStart collects the star objects and the
 * label that those two methods use. ShowScore animates one star and calls itself from the tween's
 * completion until P001Base.aniKindNum stars are shown. It then plays a medal effect, waits two
 * seconds, hides, unsubscribes from pause and tells the game to close the window.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 文件说明：俯卧撑 结算界面
/// </summary>
public class ScoreWindow : PopupBoxBase
{

    protected List<GameObject> starList = new List<GameObject>();
    protected UILabel inforLabel;
    protected Transform root;
    protected GameObject UI_Root;

    protected GameObject btn_close;
    [HideInInspector]
    public P001Base curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        curGame = GameObject.Find("PBase").GetComponent<P001Base>();
        // Subscribed here and removed only in ShowScore's final hide, so pausing the game freezes
        // this window's schedules and tweens while it is up.
        curGame.OnPause += PauseGame;

        mPopupMode = PopupMode.ScaleOutbackWithAlpha;
        PrefabSingleton<GameUtils>.Instance.addEvent("Show" + this.name, () =>
        {
           if (canClick)
            {
                curGame.OpenWindow(true);
                haveSound = false;
                Show(0f, () =>
                 {
                     ChangeLabel();
                     ShowScore();

                 }, PopupBoxBase.PopupMode.ScaleOutback);
            }
        });

    }

    protected override void SuperStart()
    {
        base.SuperStart();

        UI_Root = GameObject.Find("UI Root");
        GameObject star_ = mContent.gameObject.FindGameObjectByName("StarContainer");
        root = star_.FindGameObjectByName("root").transform;
        // Looks for star_01 to star_03 and skips any that are missing, so starList can hold fewer
        // than three and ShowScore indexes it by position.
        for (int i = 0; i < 3; i++)
        {
            GameObject star = star_.FindGameObjectByName("star_0" + (i + 1));
            if (star != null)
            {
                starList.Add(star);
            }
        }
        inforLabel = mContent.FindComponent<UILabel>("information");

    }

    /// <summary>
    /// 评语变化
    /// </summary>
    protected void ChangeLabel()
    {
        // The comment key is built from the star count; for example, aniKindNum 2 gives
        // reward_002.
        string com = "reward_00" + P001Base.aniKindNum;
        inforLabel.text = StringsTemplate.Tem(com).text;
        inforLabel.gameObject.SetActive(true);
    }
    //奖杯弹出
    int i = 0;
    /// <summary>
    /// Field i is the index of the next star and keeps its value between calls; nothing shown
    /// resets it. For example, aniKindNum 3 runs with i = 0, 1 and 2, then plays the medal.
    /// </summary>
    public void ShowScore()
    {
        int length = P001Base.aniKindNum;
        // A full three-star result also sends a gameWin001 analytics event.
        if (length == 3) {
            SoltaRex.UmengEvent("gameWin001", new string[] { "medal_01_" });
        }
        GameObject parentNode = starList[i];
        UISprite starLight = parentNode.FindComponent<UISprite>("star_on");
        UISprite starDark = parentNode.FindComponent<UISprite>("star_ex");
        // The lit star starts at root's world position and tweens back to its own local origin,
        // spinning -720 degrees on z over the same 0.5 s.
        starLight.transform.position = root.transform.position;
        starLight.alpha = 1f;
        Common.PlaySoundEffect("P006:004");
        starLight.transform.DOLocalMove(Vector3.zero, 0.5f);
        Common.PlaySoundEffect("Common:008");

        DOTween.To(() =>
        {
            return starLight.transform.localEulerAngles;
        }, x =>
        {
            starLight.transform.localEulerAngles = x;
        }, starLight.transform.localEulerAngles + (new Vector3(0, 0,-720)), 0.5f).OnComplete(() =>
        {
            starLight.GetComponent<TweenScale>().enabled = true;
            parentNode.FindComponent<ParticleSystem>("P006_Decorate02").Play();
            i++;
            // Recursing from the tween completion makes the stars appear in sequence rather than
            // all at once.
            if (i < length)
            {
                ShowScore();
            }
            else
            {
                this.gameObject.FindComponent<ParticleSystem>("P006_Medal").Play();
                // After the last star, the window waits 2 s and then hides. The hide callback
                // stops play and hands control back to curGame.
                Schedule.scheduleOnce(this.gameObject, (float a) =>
                 {
                     Hide(new ED_Void(()=> 
                     {
                         //停止游戏
                         SceneManual_.isPlaying = false;
                         curGame.OnPause -= this.PauseGame;
                         curGame.OpenWindow(false);
                         curGame.CloseScoreWindow();
                     }));
                 },2f);

            }
        });

    }

    public void JuryShow()
    {

    }


    protected void CalculateScore()
    {

    }

    protected void PauseGame(bool pause)
    {
        // Pauses and resumes every DOTween tween in the game, not only this window's tweens.
        if (pause)
        {
            this.gameObject.pauseAllSchedule();
            DOTween.PauseAll();
        }
        else
        {
            this.gameObject.resumeAllAction();
            DOTween.PlayAll();
        }
    }
    // Button Click
    public void OnButtonClick()
    {
        switch (UIButton.current.name)
        {
            case "btn_close":  
                {
                   // The window hides one second after the close click.
                   Schedule.scheduleOnce(gameObject, (float a) =>
                   {
                       Hide(new ED_Void(()=> { }));

                   }, 1f);

                }
                break;
        }
    }
}
