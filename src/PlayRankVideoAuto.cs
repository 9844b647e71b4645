/*
 * Runs a scripted dance sequence for the robot team and its camera. startDance copies one of four
 * fixed four-step orders into aniList and raises "autoDance"; the scene's handler then calls
 * AutoStartDance, which plays the step at princessDanceIndex. Each step's completion callback
 * resets the team and calls PrincessComplete, which advances until the list is used up and then
 * raises "DanceEnd".
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

/// <summary>
/// 第20关和第21关自动演出
/// </summary>
public class PlayRankVideoAuto : DirectorBase_
{
    protected int animatorIndex = 0;
    protected string curSoundEffect;
    /// <summary>
    /// 两侧烟花特效
    /// </summary>
    protected GameObject beginParticlePos01;
    protected GameObject beginParticlePos02;

    protected int chooseIndex = 1;
    protected List<int> aniList = new List<int>();

    public void AutoStartDance()
    {
        PrefabSingleton<GameUtils>.Instance.invokEvent("ShowPause");
        GameUtils.LogList(aniList, "current order:");
        schedule = gameObject.AddComponent<Schedule>();
        if (aniList.Count > 0)
        {
            schedule.Run = true;
            // Playback begins at princessDanceIndex rather than 0, so that index must point at the
            // first step when this runs.
            dance(aniList[princessDanceIndex], false);
        }
        else
        {
            Debug.LogWarning("orderList is zero");
            PrefabSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
        }
    }

    public override void dance(int index, bool reset = true)
    {
        if (reset)
        {
            mRole.PlayDance(index, DesignCall);
        }
        else
        {
            mRole.PlayDance(index, () =>
            {
                Reset();
                Schedule.scheduleOnce(gameObject, (a) => { PrincessComplete(null); }, 0.001f);
            });
            // Steps 12 and 13 switch the camera to shots 4 and 5; steps 5 to 11 use shot 3 only
            // while the team is in Formation1, and other steps keep the current shot.
            if (index > 11 && index < 14)
            {
                int indexAni = index == 12 ? 4 : 5;
                camManager.Play(indexAni);
            }
            else if (index > 4 && index < 12 && AnimationManager.curState == AnimationManager.TeamType.Formation1)
            {
                camManager.Play(3);
            }
        }
    }

    public override void startDance(List<int> temp, int video)
    {
        List<int[]> group = new List<int[]>();
        #region 4个组合队形交替
        int[] group01 = new int[] { 1, 3, 5, 7 };
        int[] group02 = new int[] { 2, 4, 6, 8 };
        int[] group03 = new int[] { 5, 10, 3, 12 };
        int[] group04 = new int[] { 6, 11, 3, 13 };
        group.Add(group01);
        group.Add(group02);
        group.Add(group03);
        group.Add(group04);
        // Random.Range(0, 4) picks one of the four groups; its steps are appended, so a second
        // call lengthens aniList rather than replacing it. The temp and video arguments are not
        // read.
        int[] list = group[Random.Range(0, 4)];
        for (int i = 0; i < list.Length; i++)
        {
            aniList.Add(list[i]);
        }
        #endregion

        PrefabSingleton<GameUtils>.Instance.invokEvent("autoDance");
    }

    public void pauseDance(bool pause)
    {
        if (schedule)
        {
            schedule.pause = pause;
        }
        mRole.PauseAllAnimation(pause);
        camManager.PauseAnimation(pause);
    }

    protected void PrincessComplete(CustomAnimator ani)
    {
        princessDanceIndex++;
        if (princessDanceIndex < aniList.Count)
        {
            dance(aniList[princessDanceIndex], false);
        }
        else
        {
            // After the last step the team finishes, the camera plays shot 6 and "DanceEnd" is
            // raised 2 s later; with group03 this follows steps 5, 10, 3 and 12 in turn.
            mRole.TeamEnd();
            camManager.Play(6);
            Schedule.scheduleOnce(gameObject, (a) =>
            {
                PrefabSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
            }, 2f);
        }
    }

    protected void DesignCall()
    {
        mRole.ResetIdle();
    }
}
