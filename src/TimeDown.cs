/*
 * Three-step countdown popup. ShowTimeDown creates the prefab under UI Root, stores the game,
 * callback and isSecond flag on it, and shows it. SuperAwake finds the scene's ScoreWindow, sets
 * the mask alpha to zero and starts the countdown straight away. ShowTime lays out one DOTween
 * sequence in which each number scales in, the ball spins with a sound, and the next number takes
 * over. After the last number the popup hides. When isSecond is true, it then turns the stored
 * progress into score values and fires ShowScoreWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 俯卧撑倒计时
/// </summary>
public class TimeDown : PopupBoxBase
{
    public UISprite mTime01;
    public UISprite mTime02;
    public UISprite mTime03;
    public GameObject ball;
    protected ScoreWindow scoreWindow;
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;
    protected bool isSecond;


    public static void ShowTimeDown(PMiniGame cur, bool issecond, ED_Void_I callback)
    {
        GameObject root = GameObject.Find("UI Root");
        GameObject prefab = Resources.Load("UI/Prefabs/P001/TimeDown") as GameObject;
        GameObject subnode = NGUITools.AddChild(root, prefab);
        TimeDown pauseScript = subnode.GetComponent<TimeDown>();
        pauseScript.curGame = cur;
        pauseScript.clickCallback = callback;
        // isSecond is read only when the countdown finishes, so setting it after AddChild is still
        // in time.
        pauseScript.isSecond = issecond;
        pauseScript.Show(null, PopupMode.ScaleOutback);
    }

    protected override void SuperAwake()
    {
        GameObject root = GameObject.Find("UI Root");
        scoreWindow = root.FindGameObjectByNameInAllChildren("ScoreWindow").GetComponent<ScoreWindow>();

        mMaskAlpha = 0f;
        base.SuperAwake();
        ShowTime();
    }

    protected override void OnBeginShow()
    {
        // Overrides the base show start so that the event mask and this object are turned on.
        mEventMask.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    private void ShowTime()
    {
        // Timeline in seconds: from 0.5 to 1.5 the first number scales to one. From 1.5 to 1.7 the
        // second number pulses to 1.2 and back, and from 1.7 to 2.7 it holds with the ball. From
        // 2.7 to 2.9 the third number pulses, and from 2.9 to 3.9 it holds, after which the popup
        // hides.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Insert(0.5f, DOTween.To(() =>
        {
            return mTime01.transform.localScale;
        }, sc =>
        {
            mTime01.transform.localScale = sc;
        }, Vector3.one, 1f).SetEase(Ease.Linear).OnStart(() =>
        {
            // Alpha is raised when this tween starts, so the first number appears at 0.5 s rather
            // than at the start of the sequence.
            mTime01.alpha = 1;
            ball.SetActive(true);
            Common.PlaySoundEffect("Common:007");
            ball.GetComponent<TweenRotation>().enabled = true;
            // ResetToBeginning restarts the spin from its start value each time the ball
            // reappears.
            ball.GetComponent<TweenRotation>().ResetToBeginning();
        })
            .OnComplete(() =>
            {
                // The first number is hidden and the second shown at 1.5 s, just as the second
                // number's pulse begins.
                mTime01.alpha = 0;
                mTime02.alpha = 1;
                ball.SetActive(false);
            }));
        mySequence.Insert(1.5f, DOTween.To(() =>
        {
            return mTime02.transform.localScale;
        }, sc =>
        {
            mTime02.transform.localScale = sc;
        }, 1.2f * Vector3.one, 0.1f).SetEase(Ease.Linear));
        mySequence.Insert(1.6f, DOTween.To(() =>
        {
            return mTime02.transform.localScale;
        }, sc =>
        {
            mTime02.transform.localScale = sc;
        }, Vector3.one, 0.1f).SetEase(Ease.Linear));
        mySequence.Insert(1.7f, DOTween.To(() =>
        {
            return mTime02.transform.localScale;
        }, sc =>
        {
            // The target scale of one was already reached by the previous tween, so this tween
            // only times the ball spin and the handoff at 2.7 s.
            mTime02.transform.localScale = sc;
        }, Vector3.one, 1f).SetEase(Ease.Linear).OnStart(() =>
        {
            ball.SetActive(true);
            Common.PlaySoundEffect("Common:007");
            ball.GetComponent<TweenRotation>().enabled = true;
            ball.GetComponent<TweenRotation>().ResetToBeginning();
        })
        .OnComplete(() =>
            {
                ball.SetActive(false);
                mTime02.alpha = 0;
                mTime03.alpha = 1;
            }));
        mySequence.Insert(2.7f, DOTween.To(() =>
        {
            return mTime03.transform.localScale;
        }, sc =>
        {
            mTime03.transform.localScale = sc;
        }, 1.2f * Vector3.one, 0.1f).SetEase(Ease.Linear));
        mySequence.Insert(2.8f, DOTween.To(() =>
        {
            return mTime03.transform.localScale;
        }, sc =>
        {
            mTime03.transform.localScale = sc;
        }, Vector3.one, 0.1f).SetEase(Ease.Linear));
        mySequence.Insert(2.9f, DOTween.To(() =>
        {
            return mTime03.transform.localScale;
        }, sc =>
        {
            mTime03.transform.localScale = sc;
        }, Vector3.one, 1f).SetEase(Ease.Linear).OnStart(() =>
        {
            ball.SetActive(true);
            Common.PlaySoundEffect("Common:007");
            ball.GetComponent<TweenRotation>().enabled = true;
            ball.GetComponent<TweenRotation>().ResetToBeginning();
        })
            .OnComplete(() =>
            {
                ball.SetActive(false);
                mTime03.alpha = 0;


                // Hiding starts when the third number finishes at 3.9 s.
                Hide(() =>
                {
                    Debug.Log("3");
                    if (isSecond)
                    {
                        // Calling GetScoreBarValue also clears the stored progress through
                        // CleanInfo.
                        List<float> values = GetScoreBarValue();
                        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowScoreWindow");
                    }
                });
            }));
    }
    /// <summary>
    /// 根据不同分数段返回不同分数
    /// 好 中 差
    /// </summary>
    /// <returns></returns>
    protected List<float> GetScoreBarValue()
    {
        // The list is returned in the order infection, art, body.
        List<float> values = new List<float>();
        float addInfection = Singleton<GameProgressData>.Instance.GetAddInfection();
        float addArt = Singleton<GameProgressData>.Instance.GetAddArt();
        float addBody = Singleton<GameProgressData>.Instance.GetAddBody();
        // Each level maps to a random fraction: 1 gives 0.4 to 0.6, 2 gives 0.60 to 0.85, 3 or
        // more gives 0.85 to 1.00, and anything else gives 0. Integer Random.Range excludes its
        // max; for example, Range(4, 7) yields 4, 5 or 6, which become 0.4, 0.5 or 0.6. Because
        // the checks use exact equality, a value such as 1.5 falls through to 0.
        if (addInfection == 1f)
        {
            addInfection = Random.Range(4, 7) * 0.1f;
        }
        else if (addInfection == 2f)
        {
            addInfection = Random.Range(60, 86) * 0.01f;
        }
        else if (addInfection >= 3f)
        {
            addInfection = Random.Range(85, 101) * 0.01f;
        }
        else
        {
            addInfection = 0;
        }
        values.Add(addInfection);
        if (addArt == 1f)
        {
            addArt = Random.Range(4, 7) * 0.1f;
        }
        else if (addArt == 2f)
        {
            addArt = Random.Range(60, 86) * 0.01f;
        }
        else if (addArt >= 3f)
        {
            addArt = Random.Range(85, 101) * 0.01f;
        }
        else
        {
            addArt = 0;
        }
        values.Add(addArt);
        // Body has only two tiers: 1 maps to 0.60 to 0.85, and 2 or more maps to 0.85 to 1.00.
        if (addBody == 1f)
        {
            addBody = Random.Range(60, 86) * 0.01f;
        }
        else if (addBody >= 2f)
        {
            addBody = Random.Range(85, 101) * 0.01f;
        }
        else
        {
            addBody = 0;
        }
        values.Add(addBody);
        // The progress is cleared only after all three values have been read.
        Singleton<GameProgressData>.Instance.CleanInfo();
        return values;
    }
}
