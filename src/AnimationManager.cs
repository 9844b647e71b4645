/*
 * Runs a six-member dance team by writing integer values to each role's "dance" parameter and
 * moving the roles between three sets of slot transforms. Awake takes the first six children of
 * the Origin, Formation1 and Formation2 anchors as slots, and attaches a P001Role to the "Quee"
 * object under each Formation2 slot. Completion callbacks chain each next step, and most of them
 * return roles to the Stoping value. The static curState records the current formation.
 * SetTeamPosition, ChangeTeamType and ThirdTypePlay change it, so the order of those calls decides
 * which branch the later dance methods take. Roles either snap onto a slot by being reparented, or
 * glide there with a 2.75 s DOTween move that then reparents them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AnimationManager : MonoBehaviour
{
    protected GameObject originobj;
    protected GameObject formation1obj;
    protected GameObject formation2obj;

    /// <summary>
    /// Set to false in Awake when the SceneManual object under PBase is inactive. It then
    /// suppresses every P001Base.PlaySceneParticle call in this class.
    /// </summary>
    protected bool isP001 = true;

    /// <summary>
    /// Index i in each of the three slot lists is the slot for teamList[i].
    /// </summary>
    protected List<Transform> originList = new List<Transform>();
    protected List<Transform> formation1List = new List<Transform>();
    protected List<Transform> formation2List = new List<Transform>();

    /// <summary>
    /// 第一女主
    /// </summary>
    [HideInInspector]
    public P001Role mFirstRole;
    /// <summary>
    /// Filled by Awake in slot order, so teamList[i].index is i + 1. TeamEnd turns this into the
    /// clip values, for example role 3 plays 83 and then 93.
    /// </summary>
    public List<P001Role> teamList = new List<P001Role>();

    /// <summary>
    /// GetAnimationDuration reads indices up to 22, so it needs at least 23 clips for every case to
    /// work.
    /// </summary>
    public List<AnimationClip> allAniList;

    protected float speed = 5f;

    public enum TeamType
    {
        Origin,
        Formation1,
        Formation2,
    }

    /// <summary>
    /// This field is static, so every AnimationManager instance shares one formation state. It
    /// stays Formation2 until SetTeamPosition or a switch changes it.
    /// </summary>
    public static TeamType curState = TeamType.Formation2;

    void Awake()
    {
        GameObject art = GameObject.Find("PBase");

        GameObject sceneMan = WJUtils.FindGameObjectByName(art, "SceneManual");

        if (!sceneMan.activeSelf)
        {
            isP001 = false;
        }

        originobj = WJUtils.FindGameObjectByName(gameObject, "Origin");
        formation1obj = WJUtils.FindGameObjectByName(gameObject, "Formation1");
        formation2obj = WJUtils.FindGameObjectByName(gameObject, "Formation2");

        // Transform.GetChild throws for an index out of range, so each of the three anchors must
        // have at least six children.
        for (int i = 0; i < 6; i++)
        {
            originList.Add(originobj.transform.GetChild(i));
            formation1List.Add(formation1obj.transform.GetChild(i));
            formation2List.Add(formation2obj.transform.GetChild(i));

            // Each role sits under its Formation2 slot until SetTeamPosition or QueeMoveTo
            // reparents it.
            GameObject obj = WJUtils.FindGameObjectByName(formation2obj.transform.GetChild(i).gameObject, "Quee");
            P001Role temp = obj.AddComponent<P001Role>();
            temp.index = i + 1;

            teamList.Add(temp);
        }

        // SaveDress saves only this first role, while LoadDress loads into all six.
        mFirstRole = teamList[0];
    }

    /// <summary>
    /// 切换动画状态
    /// </summary>
    public void ChangeTeamType(ED_Void callBack = null)
    {
        // The callback fires after 2.75 s, the same duration as the QueeMoveTo tweens, so it runs
        // once the moves end. It is scheduled before the state check, so it still fires when
        // curState is Origin and nothing moves.
        Schedule.scheduleOnce(gameObject, (float arg) =>
        {
            if (callBack != null)
            {
                callBack();
            }
        }
        , 2.75f);
        // Going from Formation1 to Formation2, the first two roles play SwitchToTeam2 and the
        // other four play SwitchToTeam1_2. The reverse branch swaps the two values, and
        // ResetAnimation sends each role back to Stoping afterwards.
        if (curState == TeamType.Formation1)
        {
            for (int i = 0; i < 6; i++)
            {
                //移动位置
                QueeMoveTo(i);

                if (i < 2)
                {
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.SwitchToTeam2, ResetAnimation);
                }
                else
                {
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.SwitchToTeam1_2, ResetAnimation);
                }
            }

            // The state flips at once, not when the tweens end, so any code that reads curState
            // during the 2.75 s move already sees the target formation.
            curState = TeamType.Formation2;
        }
        else if (curState == TeamType.Formation2)
        {
            for (int i = 0; i < 6; i++)
            {
                //移动位置
                QueeMoveTo(i, false);

                if (i < 2)
                {
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.SwitchToTeam1_2, ResetAnimation);
                }
                else
                {
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.SwitchToTeam2, ResetAnimation);
                }
            }

            curState = TeamType.Formation1;
        }
    }

    /// <summary>
    /// 初始化的时候重置位置
    /// </summary>
    public void SetTeamPosition(int num)
    {
        // 1 selects Origin, 2 selects Formation1, and any other value, including 0 or negatives,
        // selects Formation2.
        List<Transform> temp = new List<Transform>();

        if (num == 1)
        {
            temp = originList;
            curState = TeamType.Origin;
        }
        else if (num == 2)
        {
            temp = formation1List;
            curState = TeamType.Formation1;
        }
        else
        {
            temp = formation2List;
            curState = TeamType.Formation2;
        }

        // Reparenting and then zeroing the local position and rotation snaps each role onto its
        // slot with no tween.
        for (int i = 0; i < temp.Count; i++)
        {
            teamList[i].transform.parent = temp[i];
            teamList[i].transform.localPosition = Vector3.zero;
            teamList[i].transform.localEulerAngles = Vector3.zero;
        }

        Debug.Log("TeamType: " + curState.ToString());
    }

    /// <summary>
    /// 女主的位置转换
    /// </summary>
    protected void QueeMoveTo(int num, bool is1To2 = true)
    {
        // The move tweens the world position first. Only on completion is the role reparented and
        // zeroed, so later DOLocalMove calls work relative to the new slot.
        if (is1To2)
        {
            teamList[num].transform.DOMove(formation2List[num].position, 2.75f, false).OnComplete(() =>
            {
                teamList[num].transform.parent = formation2List[num];
                teamList[num].transform.localPosition = Vector3.zero;
                teamList[num].transform.localEulerAngles = Vector3.zero;
            });
        }
        else
        {
            teamList[num].transform.DOMove(formation1List[num].position, 2.75f, false).OnComplete(() =>
            {
                teamList[num].transform.parent = formation1List[num];
                teamList[num].transform.localPosition = Vector3.zero;
                teamList[num].transform.localEulerAngles = Vector3.zero;
            });
        }
    }

    public void PlayDance(int num, ED_Void callBack = null)
    {
        // The shift maps input 0–4 to 1–5 (FirstTypePlay), 5–11 to 6–12 (ScendTypePlay) and 12–13
        // to 13–14 (ThirdTypePlay). Any other input plays nothing and never calls callBack. For
        // example, PlayDance(6) becomes 7, which plays value 13 in stages and then value 14
        // together.
        num++;

        if (num < 6)
        {
            FirstTypePlay(num, callBack);
        }
        else if (num > 5 && num < 13)
        {
            ScendTypePlay(num, callBack);
        }
        else if (num > 12 & num < 15)
        {
            ThirdTypePlay(num, callBack);
        }
    }

    /// <summary>
    /// 重置为停止动作
    /// </summary>
    public void ResetIdle()
    {
        foreach (var variable in teamList)
        {
            // This writes the Animator integer directly, with no completion callback and no use of
            // PlayAnimation.
            variable.mAnimator.animator.SetInteger("dance", (int)AnimationOrder.Stoping);
        }
    }

    #region / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / / /

    /// <summary>
    /// 播放出场动画
    /// </summary>
    /// <param name="callBack"></param>
    public void TeamShowInAnimation(ED_Void callBack)
    {
        // The team snaps to Origin and holds Idle/Stoping. After 0.1 s, role i plays S_Stand01 +
        // i, so the six roles get consecutive values.
        SetTeamPosition(1);

        for (int i = 0; i < teamList.Count; i++)
        {
            teamList[i].mAnimator.Play("Idle", null);
            teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.Stoping, null);
        }

        Schedule.scheduleOnce(gameObject, (float arg) =>
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                if (i != 5)
                {
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.S_Stand01 + i, null);
                }
                else
                {
                    // Only the sixth role's completion moves the show on. It snaps the team to
                    // Formation1, then after 0.001 s starts Display01 for all roles and resumes
                    // them.
                    teamList[i].mAnimator.PlayAnimation("dance", (int)AnimationOrder.S_Stand01 + i, (cus) =>
                    {
                        SetTeamPosition(2);
                        Schedule.scheduleOnce(gameObject, (float time) =>
                        {
                            FirstTypePlay((int)AnimationOrder.Display01);
                            AllRestartAnimation();
                        }, 0.001f);

                        // Scene particle 3 plays only when a callback was supplied and isP001 is
                        // true.
                        if (callBack != null)
                        {
                            callBack();
                            if (isP001)
                            {
                                P001Base.PlaySceneParticle(3);
                            }
                        }
                    });
                }
            }
        }, 0.1f);
    }

    #endregion

    /// <summary>
    /// 播放结尾动画
    /// </summary>
    public void TeamEnd()
    {
        for (int i = 0; i < teamList.Count; i++)
        {
            // The roles are resumed first so that paused animators take the ending clips. In
            // Formation2 the team first switches to Formation1 and the ending starts in the 2.75 s
            // callback. In any other state it starts at once.
            teamList[i].mAnimator.ResumeAnimation();
        }

        if (curState == TeamType.Formation2)
        {
            ChangeTeamType(() =>
            {
                for (int i = 0; i < teamList.Count; i++)
                {
                    P001Role tt = teamList[i];
                    teamList[i].mAnimator.PlayAnimation("dance", teamList[i].index + 80, (cus) =>
                    {
                        tt.mAnimator.PlayAnimation("dance", tt.index + 90);
                    });

                    // Role 0 moves forward to local Z 0.8 over 1.583 s. At 0.583 s it also starts
                    // rising to local Y 0.5 over 1 s, so both tweens end together at 1.583 s.
                    if (i == 0)
                    {
                        P001Role rl = teamList[0];
                        rl.transform.DOLocalMoveZ(0.8f, 1.583f, false);
                        Schedule.scheduleOnce(gameObject, (float time) =>
                        {
                            rl.transform.DOLocalMoveY(0.5f, 1f, false);
                        }, 0.583f);
                    }
                }
            });
        }
        else
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                P001Role tt = teamList[i];
                teamList[i].mAnimator.PlayAnimation("dance", teamList[i].index + 80, (cus) =>
                {
                    tt.mAnimator.PlayAnimation("dance", tt.index + 90);

                    if (tt == mFirstRole)
                    {
                        // Here the first role is snapped to (0, 0.5, 0.8) when its first ending
                        // clip ends, which is where the two tweens below finish.
                        tt.transform.localPosition = new Vector3(0f, 0.5f, 0.8f);
                    }
                });

                if (i == 0)
                {
                    P001Role rl = teamList[0];
                    rl.transform.DOLocalMoveZ(0.8f, 1.583f, false);
                    Schedule.scheduleOnce(gameObject, (float time) =>
                    {
                        rl.transform.DOLocalMoveY(0.5f, 1f, false);
                    }, 0.583f);
                }
            }
        }
    }

    /// <summary>
    /// 重置结尾ending动画
    /// </summary>
    public void ResetEndDancePos()
    {
        // Only the second ending clip (index + 90) plays again. No position is restored.
        for (int i = 0; i < teamList.Count; i++)
        {
            P001Role tt = teamList[i];
            tt.mAnimator.PlayAnimation("dance", tt.index + 90);
        }
    }

    /// <summary>
    /// 暂停动作
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseAllAnimation(bool isPause)
    {
        // All changes wait 0.1 s. Each role object needs Animator, CustomAnimator and BlinkEye
        // components. Pausing sets Animator speed to 0, pauses the wrapper and the manager's
        // schedules, pauses DOTween tweens whose target is the role transform, and turns off
        // EnableTip. Resuming reverses each of these steps.
        Schedule.scheduleOnce(gameObject, (float arg) =>
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                GameObject quee = teamList[i].gameObject;

                if (isPause)
                {
                    //动作封装类暂停
                    quee.GetComponent<Animator>().speed = 0;
                    quee.GetComponent<CustomAnimator>().PauseAnimation();
                    //旋转定时器
                    Schedule.pauseAllSchedule(gameObject);
                    //位置变化相关
                    DOTween.Pause(quee.transform);
                    //眨眼
                    quee.GetComponent<BlinkEye>().EnableTip = false;
                }
                else
                {
                    //动作组建类重新
                    quee.GetComponent<CustomAnimator>().ResumeAnimation();
                    quee.GetComponent<Animator>().speed = 1f;

                    //旋转
                    Schedule.resumeAllAction(gameObject);

                    //位置变化相关
                    DOTween.Play(quee.transform);
                    quee.GetComponent<BlinkEye>().EnableTip = true;
                }
            }
        }, 0.1f);
    }

    /// <summary>
    /// 第一种播放模式 同时播放
    /// </summary>
    /// <param name="num"></param>
    public void FirstTypePlay(int num, ED_Void callBack = null)
    {
        // All six roles get the same value. Only the sixth role's completion calls ResetIdle and
        // callBack, while the other five return to Stoping on their own.
        for (int i = 0; i < teamList.Count; i++)
        {
            if (i == 5)
            {
                teamList[i].mAnimator.PlayAnimation("dance", num, (cus) =>
                {
                    ResetIdle();

                    if (callBack != null)
                    {
                        callBack();
                    }
                });
            }
            else
            {
                teamList[i].mAnimator.PlayAnimation("dance", num, ResetAnimation);
            }
        }
    }

    /// <summary>
    /// 第二种方式
    /// </summary>
    /// <param name="num"></param>
    protected void ScendTypePlay(int num, ED_Void callBack = null)
    {
        // Value 2 * num - 1 plays in staggered waves, and FirstTypePlay(2 * num) follows. For num
        // 7 that is 13 and then 14. In Formation1 there are three waves: role 0; then roles 3 and
        // 1; then roles 2, 4 and 5. Each finished role is paused on its last frame until the last
        // wave ends. In Origin nothing plays.
        if (curState == TeamType.Formation1)
        {
            Debug.Log("1Formation1");
            teamList[0].mAnimator.PlayAnimation("dance", 2 * num - 1, (arg) =>
            {
                teamList[0].mAnimator.PauseAnimation();
                teamList[3].mAnimator.PlayAnimation("dance", 2 * num - 1, null);

                teamList[1].mAnimator.PlayAnimation("dance", 2 * num - 1, (cus) =>
                {
                    teamList[3].mAnimator.PauseAnimation();
                    teamList[1].mAnimator.PauseAnimation();

                    teamList[2].mAnimator.PlayAnimation("dance", 2 * num - 1);
                    teamList[4].mAnimator.PlayAnimation("dance", 2 * num - 1);

                    teamList[5].mAnimator.PlayAnimation("dance", 2 * num - 1, (couss) =>
                   {
                       teamList[0].mAnimator.ResumeAnimation();
                       teamList[1].mAnimator.ResumeAnimation();
                       teamList[3].mAnimator.ResumeAnimation();
                       //重置动作
                       ResetIdle();
                       FirstTypePlay(2 * num, callBack);
                   });
                });
            });
        }
        else if (curState == TeamType.Formation2)
        {
            // Formation2 has two waves: roles 0 and 3 together, then roles 1, 2, 4 and 5. Role 3's
            // completion alone triggers the second wave.
            teamList[0].mAnimator.PlayAnimation("dance", 2 * num - 1, null);
            teamList[3].mAnimator.PlayAnimation("dance", 2 * num - 1, (arg) =>
            {
                teamList[0].mAnimator.PauseAnimation();
                teamList[3].mAnimator.PauseAnimation();

                teamList[1].mAnimator.PlayAnimation("dance", 2 * num - 1, null);
                teamList[2].mAnimator.PlayAnimation("dance", 2 * num - 1, null);
                teamList[4].mAnimator.PlayAnimation("dance", 2 * num - 1, null);

                teamList[5].mAnimator.PlayAnimation("dance", 2 * num - 1, (cus) =>
               {
                   teamList[0].mAnimator.ResumeAnimation();
                   teamList[3].mAnimator.ResumeAnimation();
                   //重置动作
                   ResetIdle();

                   FirstTypePlay(2 * num, callBack);
               });
            });
        }
    }

    /// <summary>
    ///  第三种方式
    /// </summary>
    /// <param name="num"></param>
    protected void ThirdTypePlay(int num, ED_Void callBack = null)
    {
        // From Formation1 the team switches first and the call retries after 2.75 s, when curState
        // is already Formation2. In Origin nothing happens and callBack is never called.
        if (curState == TeamType.Formation1)
        {
            ChangeTeamType();
            Schedule.scheduleOnce(gameObject, (float arg) =>
            {
                ThirdTypePlay(num, callBack);
            }, 2.75f);
        }
        else if (curState == TeamType.Formation2)
        {
            // For num 13, roles 0 and 3 step out to local Z 1.25 over 1.25 s and return to 0 at 7
            // s. For num 14 they go to 0.4, then to 1.5 at 1.5 s, then back to 0 at 7.8 s.
            if (num == 13)
            {
                teamList[0].transform.DOLocalMoveZ(1.25f, 1.25f, false);
                teamList[3].transform.DOLocalMoveZ(1.25f, 1.25f, false);

                Schedule.scheduleOnce(gameObject, (float time) =>
                {
                    teamList[0].transform.DOLocalMoveZ(0f, 0.75f, false);
                    teamList[3].transform.DOLocalMoveZ(0f, 0.75f, false);
                }, 7f);
            }
            else if (num == 14)
            {
                teamList[0].transform.DOLocalMoveZ(0.4f, 0.8f, false);
                teamList[3].transform.DOLocalMoveZ(0.4f, 0.8f, false);

                Schedule.scheduleOnce(gameObject, (float time) =>
                {
                    teamList[0].transform.DOLocalMoveZ(1.5f, 0.75f, false);
                    teamList[3].transform.DOLocalMoveZ(1.5f, 0.75f, false);
                }, 1.5f);

                Schedule.scheduleOnce(gameObject, (float time) =>
                {
                    teamList[0].transform.DOLocalMoveZ(0f, 0.8f, false);
                    teamList[3].transform.DOLocalMoveZ(0f, 0.8f, false);
                }, 7.8f);
            }

            // Roles are paired by value: 0 and 3 play 3 * num, 1 and 4 play 3 * num + 1, and 2 and
            // 5 play 3 * num + 2. For num 13 that gives 39, 40 and 41.
            teamList[0].mAnimator.PlayAnimation("dance", 3 * num, null);
            teamList[3].mAnimator.PlayAnimation("dance", 3 * num, null);

            teamList[1].mAnimator.PlayAnimation("dance", 3 * num + 1, null);
            teamList[4].mAnimator.PlayAnimation("dance", 3 * num + 1, null);


            teamList[2].mAnimator.PlayAnimation("dance", 3 * num + 2, null);
            teamList[5].mAnimator.PlayAnimation("dance", 3 * num + 2, (cus) =>
           {
               ResetIdle();

               if (isP001)
               {
                   P001Base.PlaySceneParticle(2);
               }

               // When role 5's clip ends, roles 0 and 3 are forced back to the slot origin even if
               // their Z tweens have not finished.
               teamList[0].transform.localPosition = Vector3.zero;
               teamList[3].transform.localPosition = Vector3.zero;

               if (callBack != null)
               {
                   callBack();
               }
           });
        }
    }

    /// <summary>
    /// 重置单个动画
    /// </summary>
    /// <param name="cus"></param>
    protected void ResetAnimation(CustomAnimator cus)
    {
        // Used as the per-role completion callback to drop a single role back to Stoping.
        cus.PlayAnimation("dance", (int)AnimationOrder.Stoping, null);
    }

    /// <summary>
    /// 获取动画持续时间
    /// </summary>
    /// <param name="num"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    public float GetAnimationDuration(int num, TeamType state = TeamType.Formation1)
    {
        // num uses PlayDance's unshifted input. Cases 0–4 return that clip's length. Cases 5–11
        // return one clip times the number of waves plus a second clip: for num 5 in Formation1
        // that is length[5] * 3 + length[6], and in Formation2 length[5] * 2 + length[6]. Origin,
        // or any unlisted num, returns 0.
        float duration = 0f;

        switch (num)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                duration = allAniList[num].length;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:

                if (state == TeamType.Formation1)
                {
                    duration = allAniList[(num - 4) * 2 + 3].length * 3 + allAniList[(num - 2) * 2].length;
                }
                else if (state == TeamType.Formation2)
                {
                    duration = allAniList[(num - 4) * 2 + 3].length * 2 + allAniList[(num - 2) * 2].length;
                }
                break;
            case 12:
                duration = allAniList[19].length;
                break;
            case 13:
                duration = allAniList[22].length;
                break;
        }

        return duration;
    }

    /// <summary>
    /// 恢复全部的动作
    /// </summary>
    public void AllRestartAnimation()
    {
        //女主
        foreach (P001Role variable in teamList)
        {
            // stopAllSchedule is called on each role's own object, not on the manager object used
            // by PauseAllAnimation.
            variable.mAnimator.ResumeAnimation();
            Schedule.stopAllSchedule(variable.gameObject);
        }
    }

    /// <summary>
    /// 加载编辑模式数据
    /// </summary>
    public void LoadDress(string name)
    {
        Debug.Log("^^LoadRolePList^^^: " + name);
        try
        {
            // Every role loads from the same directory, persistentDataPath + "/" + name. A failure
            // is logged and rethrown, so the caller still receives the exception.
            string dir = Application.persistentDataPath + "/" + name;

            foreach (P001Role variable in teamList)
            {
                variable.LoadRolePList(dir);
            }
        }
        catch (Exception)
        {
            Debug.LogError("Load Error");
            throw;
        }
    }

    /// <summary>
    /// 保存编辑模式数据
    /// </summary>
    /// <param name="name"></param>
    public void SaveDress(string name)
    {
        try
        {
            string dir = Application.persistentDataPath + "/" + name;
            mFirstRole.SaveRolePList(dir);
        }
        catch (Exception)
        {
            Debug.LogError("Save Error");
            throw;
        }
    }

    /// <summary>
    /// 加载成名的舞蹈的时候的衣服
    /// </summary>
    public void LoadDiffenertDree()
    {
        foreach (P001Role variable in teamList)
        {
            variable.LoadOtherRoleDress();
        }
    }

    /// <summary>
    /// 加载排行榜的视频的时候的衣服
    /// </summary>
    /// <param name="roleKey"></param>
    public void LoadRankDifferentDreaa(string roleKey)
    {
        foreach (P001Role variable in teamList)
        {
            variable.LoadRankOtherVideoDress(roleKey);
        }
    }
}
